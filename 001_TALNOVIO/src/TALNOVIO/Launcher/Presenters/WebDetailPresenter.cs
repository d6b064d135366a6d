using TALNOVIO.CABUtilities;
using TALNOVIO.Launcher.SmartParts;

namespace TALNOVIO.Launcher.Presenters
{
	/// <summary>
	/// The presenter of the web pane; the view reaches the root work item through it.
	/// </summary>
	public class WebDetailPresenter : Presenter<WebDetailView, LauncherWorkItem>
	{
		public WebDetailPresenter(WebDetailView view, LauncherWorkItem rootWorkItem)
			: base(view, rootWorkItem)
		{
		}
	}
}
