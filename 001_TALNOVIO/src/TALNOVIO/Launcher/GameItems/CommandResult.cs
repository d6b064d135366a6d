namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Enumerates the possible outcomes of executing a command.
    /// </summary>
    public enum CommandResult
    {
        /// <summary>
        /// This is the not yet set, undefined state.
        /// </summary>
        None,

        /// <summary>
        /// The command completed successfully.
        /// </summary>
        Success,

        /// <summary>
        /// The command completed, but the caller should not use the results. Usually this is the case
        /// when a cancel operation has been requested.
        /// </summary>
        CommandObsolete,

        /// <summary>
        /// The command could not complete successfully.
        /// </summary>
        Failure
    }
}
