/*
 * Binds the install progress panel and the game item to the inherited progress presenter. Close
 * terminates the shared install work item.
 */
using Microsoft.Practices.CompositeUI;
using TALNOVIO.CABUtilities;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.GameItems;

namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
	public class InstallingGameProgressPresenter : HumbleGameProgressPresenter<InstallingGameProgressPanel, InstallingGameWorkItem>
	{
		#region Constructor

		public InstallingGameProgressPresenter( InstallingGameProgressPanel parentView, InstallingGameWorkItem workItem, GameItem gameItem )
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
