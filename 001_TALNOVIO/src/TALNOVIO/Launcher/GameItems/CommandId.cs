namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Describes a Command action the user may be allowed to initiate via a button.
    /// </summary>
    public enum CommandId
    {
        /// <summary>
        /// A command to Repair the item.
        /// </summary>
        Repair,

        /// <summary>
        /// A command to Patch the item.
        /// </summary>
        Patch,

        /// <summary>
        /// A command to Cancel a Patch operation.
        /// </summary>
        CancelPatch,

        /// <summary>
        /// A command to cancel a repair operation.
        /// </summary>
        RequestCancelRepair,

        /// <summary>
        /// A command to cancel an IODCopySource operation.
        /// </summary>
        RequestCancelIODCopySource,

        /// <summary>
        /// A command requesting to Check for updates for the item.
        /// </summary>
        RequestCheckForUpdates,

        /// <summary>
        /// A command requesting to Download updates for the item.
        /// </summary>
        RequestDownloadUpdates,

        /// <summary>
        /// A command requesting to Get information about Error status of the item.
        /// </summary>
        RequestGetErrorInformation,

        /// <summary>
        /// A command requesting to Launch the item.
        /// </summary>
        RequestLaunch,

        /// <summary>
        /// A command requesting to Pause Updating Downloads for the item.
        /// </summary>
        RequestPauseDownloadUpdates,

        /// <summary>
        /// A command requesting to Resume Updating Downloads for the item.
        /// </summary>
        RequestResumeDownloadUpdates,

        /// <summary>
        /// A command requesting to Apply Updates for the item.
        /// </summary>
        RequestApplyUpdates,

        /// <summary>
        /// A command requesting to Cancel Applying Updates for the item.
        /// </summary>
        RequestCancelApplyUpdates,

        /// <summary>
        /// A command requesting to Cancel installing an item.
        /// </summary>
        RequestCancelInstallProduct,

        /// <summary>
        /// A command requesting to Install a product.
        /// </summary>
        RequestInstallProduct,

        /// <summary>
        /// A command requesting to Uninstall a product.
        /// </summary>
        RequestUninstallProduct,

        /// <summary>
        /// A command requesting to Cancel launching an item.
        /// </summary>
        RequestCancelLaunch,

        /// <summary>
        /// A command requesting to Launch the item.
        /// </summary>
        RequestRun,

        /// <summary>
        /// A command requesting to show Properties of an item.
        /// </summary>
        RequestProperties,

        /// <summary>
        /// A command requesting to create a desktop shortcut.
        /// </summary>
        CreateDesktopShortcut,

        /// <summary>
        /// A pseudo-command for knowledge that the game is running.
        /// </summary>
        Running
    }
}
