namespace TALNOVIO.Launcher
{
    /// <summary>
    /// Names of the CAB commands the launcher work item handles.
    /// </summary>
    public static class LauncherShellCommandNames
    {
        /// <summary>
        /// Opens the launcher log; invoked by the View Log button of the error window.
        /// </summary>
        public const string Support = Constants.CommandConstants.ClosePathExceptionDialog;
    }
}
