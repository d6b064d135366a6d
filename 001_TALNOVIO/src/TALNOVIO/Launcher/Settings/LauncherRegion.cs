namespace TALNOVIO.Launcher.Settings
{
	/// <summary>
	/// Used to close off valid Region options in config files.
	/// </summary>
	public enum LauncherRegion
	{
		/// <summary>
		/// No region has been explicitly set, this is the initial default state.
		/// </summary>
		None = 0,

		/// <summary>
		/// U.S. region
		/// </summary>
		US,

		/// <summary>
		/// EURO region
		/// </summary>
		EU,

		/// <summary>
		/// JAP region
		/// </summary>
		JA,
	}
}
