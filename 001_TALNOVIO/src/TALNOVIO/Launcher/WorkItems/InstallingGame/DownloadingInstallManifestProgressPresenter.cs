/*
 * Binds the manifest-download progress panel and the game item to the inherited progress
 * presenter. Close terminates the shared install work item, which ends the whole install flow and
 * not just this panel.
 */
using Microsoft.Practices.CompositeUI;
using TALNOVIO.CABUtilities;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.GameItems;


namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
	public class DownloadingInstallManifestProgressPresenter : HumbleGameProgressPresenter<DownloadingInstallManifestProgressPanel, InstallingGameWorkItem>
	{
		#region Constructor

		public DownloadingInstallManifestProgressPresenter( DownloadingInstallManifestProgressPanel parentView, InstallingGameWorkItem workItem, GameItem gameItem )
		:
			base( parentView, workItem, gameItem )
		{
		}
		#endregion

		public void Close()
		{
			WorkItem.Terminate();
		}
	}
}
