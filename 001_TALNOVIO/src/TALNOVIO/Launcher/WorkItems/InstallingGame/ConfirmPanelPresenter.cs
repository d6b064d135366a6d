/*
 * Presenter for the install confirmation panel. When the view is ready and the game item is in
 * ReadyToInstallState, it fills in the download size, an estimated download time and the main
 * text. In any other state it logs an error and terminates the whole work item.
 */
using System;

using TALNOVIO.CABUtilities;
using TALNOVIO.Logging;

using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Launcher.GameItems;
namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
    public class ConfirmPanelPresenter : Presenter<ConfirmPanel, InstallingGameWorkItem>
    {
        public ConfirmPanelPresenter(ConfirmPanel parentView, InstallingGameWorkItem workItem, GameItem gameItem)
            : base(parentView, workItem)
        {
            m_gameItem = gameItem;
        }

        public void Close()
        {
            // Terminates the work item, not just the panel.
            WorkItem.Terminate();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            // The as cast yields null for any other game state, which sends control to the error
            // branch.
            GameItem.ReadyToInstallState readyToInstallState = m_gameItem.CurrentGameState as GameItem.ReadyToInstallState;
            if (readyToInstallState != null)
            {
                int totalDownloadInMB = readyToInstallState.DownloadSizeInMegabytes;
                View.DownloadSizeText = SR.InstallSummarySizeInMb(totalDownloadInMB);

                // Logic to guess the time based on 0.5 MB/sec
                const float rateMBPerSec = 0.5f;
                // The int divided by the float gives a float result. For 45 MB: 45 / 0.5 = 90, and
                // 90 / 60 = 1.5, so hours is 1, fSeconds is 0.5 and seconds is 30.
                float minutes = totalDownloadInMB / rateMBPerSec / 60f;
                int hours = (int)Math.Floor(minutes);
                float fSeconds = minutes - hours;
                int seconds = (int)Math.Floor(fSeconds * 60f);

                // The last argument is (int)(0.5 * 1024) = 512.
                View.DownloadTimeText = SR.InstallSummaryEstimatedTime(hours, seconds, (int)(rateMBPerSec * 1024));

                View.MainText = SR.InstallWillBeInstalled(m_gameItem.DisplayName);
            }
            else
            {
                Logger.LogError("Trying to show the confirm panel when not in the ReadyToInstallState. Closing...");
                Close();
            }
        }


        private GameItem m_gameItem;
    }
}
