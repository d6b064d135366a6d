/*
 * Drives the closing panel of the install flow. Once the view is ready, it listens for link clicks
 * and opens the game's account-creation URL in the default browser, with the launcher's language
 * extension appended. Close terminates the shared install work item.
 */
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;
using TALNOVIO.CABUtilities;
using TALNOVIO.Logging;
using TALNOVIO.Launcher.GameItems;


namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
	public class FinalizePanelPresenter : Presenter<FinalizePanel, InstallingGameWorkItem>
	{
		private GameItem m_gameItem;
		#region Constructor

		public FinalizePanelPresenter(FinalizePanel parentView, InstallingGameWorkItem workItem, GameItem gameItem)
			:
			base(parentView, workItem)
		{
			m_gameItem = gameItem;
		}

		#endregion

		public void Close()
		{
			WorkItem.Terminate();
		}


		public override void OnViewReady()
		{
			base.OnViewReady ();

			View.TextLinkClicked += new LinkLabelLinkClickedEventHandler( View_TextLinkClicked );
		}

		private void View_TextLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// With no URL the click does nothing, and InstallingGamePresenter only asks for the
			// link when CreateAcctUrl is set.
			if( m_gameItem.CreateAcctUrl != null )
			{
				TALNOVIO.Utilities.WebUtilities.OpenUrlInDefaultBrowser(m_gameItem.CreateAcctUrl + Launcher.Settings.GlobalizationUtilities.GetLanguageURLExtension());
			}
		}
	}
}
