namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Describes how corruption of the data source should be handled.
	/// </summary>
	public enum CorruptionHandling
	{
		/// <summary>
		/// Cause the file operation to fail, reporting a failed patch.
		/// </summary>
		FailFileOperation,

		/// <summary>
		/// Attempt to automatically fix the error by queuing up the corrupted file for download and replacement, and
		/// resuming application of the patch after a repair has taken place. This is unsupported. Should not use this setting.
		/// It is retained for backwards compatibility.
		/// </summary>
		AttemptRepair
	}
}
