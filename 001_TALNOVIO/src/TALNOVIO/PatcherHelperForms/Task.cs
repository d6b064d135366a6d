using System.Windows.Forms;

namespace TALNOVIO.PatcherHelperForms
{
	/// <summary>
	/// Shares its name with System.Threading.Tasks.Task; qualify it where both namespaces are
	/// imported.
	/// </summary>
	public enum Task
	{
		/// <summary>
		/// A recommendation, Patcher can choose to do something with this.
		/// </summary>
		DownloadAndApplyUpdates,

		/// <summary>
		/// A recommendation, Patcher can choose to do something with this
		/// </summary>
		JustDownloadOrCheckInterrupted
	}
}
