namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Describes the type of file operation that was being attempted when the file lock was discovered.
	/// </summary>
	/// <remarks>
	/// It can be useful to know what type of file operation was being attempted when we encounter a locked file.
	/// </remarks>
	public enum OperationTypeFailedDueToLocking
	{
		/// <summary>
		/// Operation was attempting to write to the locked file.
		/// </summary>
		Write,

		/// <summary>
		/// Operation was attempting to delete the locked file.
		/// </summary>
		Delete
	}
}
