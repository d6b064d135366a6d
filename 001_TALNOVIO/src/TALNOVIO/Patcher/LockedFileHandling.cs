namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Describes how a locked file should be handled.
	/// </summary>
	public enum LockedFileHandling
	{
		/// <summary>
		/// Do not attempt to work around a lock on a file, and give up the patch immediately.
		/// </summary>
		Error,
	}
}
