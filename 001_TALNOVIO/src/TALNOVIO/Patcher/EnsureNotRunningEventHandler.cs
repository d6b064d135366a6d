namespace TALNOVIO.Patcher
{
    #region Event Handler delegates

    /// <summary>
    /// Handler to use for EnsureNotRunning events.
    /// </summary>
    /// <param name="sender">Object sending the event</param>
    /// <param name="args">Additional EventArgs for the event</param>
    public delegate void EnsureNotRunningEventHandler(object sender, PatcherEnsureNotRunningEventArgs args);
    #endregion
}
