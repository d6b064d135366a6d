namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Describes the different types of Event that can be emitted from a Patcher object.
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// Event type not set.
        /// </summary>
        None,

        /// <summary>
        /// Message event
        /// </summary>
        Message,

        /// <summary>
        /// Warning event
        /// </summary>
        Warning,

        /// <summary>
        /// Error event
        /// </summary>
        Error,

        /// <summary>
        /// PatchNotesURI event
        /// </summary>
        PatchNotesURI,

        /// <summary>
        /// EnsureNotRunning event
        /// </summary>
        EnsureNotRunning,

        /// <summary>
        /// FileLocked event
        /// </summary>
        FileLocked,

        /// <summary>
        /// Completed event
        /// </summary>
        Completed,

        /// <summary>
        /// OperationProgressChanged event
        /// </summary>
        OperationProgressChanged,

        /// <summary>
        /// OperationBegin event
        /// </summary>
        OperationBegin,

        /// <summary>
        /// OperationEnd event
        /// </summary>
        OperationEnd
    }
}
