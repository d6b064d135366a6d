namespace TALNOVIO.Patcher
{
    #region Event Handler delegates

    /// <summary>
    /// Handler to use for Message events.
    /// </summary>
    /// <param name="sender">Object sending the event</param>
    /// <param name="args">Additional EventArgs for the event</param>
    public delegate void MessageEventHandler(object sender, PatcherMessageEventArgs args);
    #endregion
}
