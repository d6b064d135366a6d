using TALNOVIO.CABUtilities;
using TALNOVIO.Launcher.SmartParts;

namespace TALNOVIO.Launcher.Presenters
{
	/// <summary>
	/// The presenter of the launcher settings dialog.
	/// </summary>
	public class LauncherSettingsPresenter : Presenter<LauncherSettingsView, LauncherWorkItem>
	{
		public LauncherSettingsPresenter(LauncherSettingsView view, LauncherWorkItem rootWorkItem)
			: base(view, rootWorkItem)
		{
		}
	}
}
