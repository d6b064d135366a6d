// Stand-in for the UnRarNet library (outside code that no package registry serves): only the
// members this project calls, written from its callers.
namespace UnRarNet
{
	/// <summary>
	/// What an archive is opened for: listing its entries, or extracting them.
	/// </summary>
	public enum OpenMode
	{
		FileList,
		Extract
	}
}
