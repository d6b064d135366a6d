namespace TALNOVIO.Launcher.Notification
{
	/// <summary>
	/// State of affairs of the TALNOVIO Launcher.
	/// This has been extended to do "per-hosted-game state" and will portray only one of these states at any given point.
	/// </summary>
	public enum PatchState
	{
		/// <summary>
		/// The hosted application requires some patches to be applied before proceeding.
		/// </summary>
		PatchApplyRequired,

		/// <summary>
		/// The hosted application has started installation and we want to inform relevant knowing about completion
		/// </summary>
		InstallStarted,

		/// <summary>
		/// The patch application process has started
		/// </summary>
		PatchApplyStarted,

		/// <summary>
		/// The hosted application requires some files to be downloaded before proceeding.
		/// </summary>
		PatchDownloadRequired,

		/// <summary>
		/// The patch download process has started
		/// </summary>
		PatchDownloadStarted,

		/// <summary>
		/// Ready to play
		/// </summary>
		ReadyToPlay
	}
}
