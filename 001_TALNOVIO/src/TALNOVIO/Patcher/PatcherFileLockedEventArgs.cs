namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Raised when a file the patch needs is locked.
	/// </summary>
	public class PatcherFileLockedEventArgs : PatcherEventArgs
	{
	}
}
