namespace TALNOVIO.Launcher.Settings
{
	/// <summary>
	/// Enumerates the different ways this application can be configured to behave after a game has been launched.
	/// </summary>
	public enum AfterLaunchBehavior
	{
		/// <summary>
		/// Launcher should remain visible and on the desktop after a game has been launched.
		/// </summary>
		KeepLauncherOnDesktop,

		/// <summary>
		/// Launcher should miminize itself to the system tray after a game has been launched.
		/// </summary>
		MinimizeLauncherToTray,

		/// <summary>
		/// Launcher should exit after a game has been launched.
		/// </summary>
		ExitLauncher
	}
}
