namespace TALNOVIO.Utilities
{
    #region Event Handler delegates

    /// <summary>
    /// Handler to use for OperationCompleted events.
    /// </summary>
    /// <param name="sender">Object sending the event</param>
    /// <param name="args">Additional EventArgs for the event</param>
    public delegate void AsyncOperationCompletedEventHandler(object sender, AsyncOperationCompletedEventArgs args);

    /// <summary>
    /// Handler to use for DataReceived events.
    /// </summary>
    /// <param name="sender">Object sending the event</param>
    /// <param name="e">Additional EventArgs for the event</param>
    public delegate void DataReceivedHandler(object sender, DataReceivedEventArgs e);
    #endregion
}
