using System.Windows.Forms;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Parameterless callback type; it carries no arguments and returns nothing.
	/// </summary>
	public delegate void AsyncOperationCalledDelegate();
}
