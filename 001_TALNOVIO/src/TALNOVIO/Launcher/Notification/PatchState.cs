/*
 * Lists the install and patch states of a game; notifications are chosen by the current state and,
 * for ReadyToPlay, by the state before it.
 */
namespace TALNOVIO.Launcher.Notification
{
    public enum PatchState
    {
        /// <summary>
        /// Members after ReadyToInstall count up by one, so inserting a member shifts the number of
        /// every member after it.
        /// </summary>
        ReadyToInstall = 0,
        InstallDownloadStarted,
        InstallDownloadCompleted,
        InstallStarted,
        InstallCompleted,
        ReadyToPlay,
        PatchDownloadStarted,
        PatchDownloadCompleted,
        PatchRequiredToPlay,
        OptionalPatchAvailableToDownload,
        OptionalPatchDownloadStarted,
        OptionalPatchDownloadCompleted,
        PatchApplyRequired,
        PatchApplyStarted,
        PatchApplyCompleted,
        PatchDownloadRequired,
    }
}
