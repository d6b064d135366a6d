using TALNOVIO.CABUtilities;

namespace TALNOVIO.Launcher.Presenters
{
	/// <summary>
	/// The presenter of the main launcher window; the shell creates it once the root work item has
	/// been injected.
	/// </summary>
	public class LauncherShellPresenter : Presenter<LauncherShell, LauncherWorkItem>
	{
		public LauncherShellPresenter(LauncherShell shell, LauncherWorkItem rootWorkItem)
			: base(shell, rootWorkItem)
		{
		}
	}
}
