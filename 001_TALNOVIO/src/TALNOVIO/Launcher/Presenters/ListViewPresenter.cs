using TALNOVIO.CABUtilities;
using TALNOVIO.Launcher.SmartParts;

namespace TALNOVIO.Launcher.Presenters
{
	/// <summary>
	/// The presenter of the game list. A selection in the list becomes the work item's current
	/// launcher item, which then refreshes the detail views.
	/// </summary>
	public class ListViewPresenter : Presenter<LauncherItemView, LauncherWorkItem>
	{
		public ListViewPresenter(LauncherItemView view, LauncherWorkItem rootWorkItem)
			: base(view, rootWorkItem)
		{
		}

		/// <summary>
		/// A header node has no item, so selecting one passes null.
		/// </summary>
		public void ItemSelected(LauncherItemBase item)
		{
			WorkItem.CurrentLauncherItem = item;
		}
	}
}
