using System.Windows.Forms;

namespace TALNOVIO.PatcherHelperForms
{
	/// <summary>
	/// Result of an attempt by the patcher to update itself.
	/// </summary>
	public enum UpdateSelfResult
	{
		/// <summary>
		/// PatcherUpdater object says we're already up to date.
		/// </summary>
		NoUpdateNeeded,

		/// <summary>
		/// A patch was available and successfully applied. Restart required.
		/// </summary>
		PatchAppliedRestartRequired,

		/// <summary>
		/// A patch is available
		/// </summary>
		PatchAvailable,

		/// <summary>
		/// An error occurred.
		/// </summary>
		Error,

		/// <summary>
		/// The daemon is already running. Don't do another patch.
		/// </summary>
		AlreadyRunning,

		/// <summary>
		/// User has canceled. In different modes this looks different to the daemon, so this gives us a way to differentiate.
		/// </summary>
		UserCanceled
	}
}
