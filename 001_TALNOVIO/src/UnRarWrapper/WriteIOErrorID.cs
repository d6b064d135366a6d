namespace UnRarWrapper
{
	/// <summary>
	/// Why writing an extracted file failed.
	/// </summary>
	public enum WriteIOErrorID
	{
		Unknown,
		PathTooLong,
		DiskSpace
	}
}
