namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Describes how a failed file operation was failed.
	/// </summary>
	/// <remarks>
	/// Some failed file operations leave things in a bad state, so this enumeration extends knowledge about
	/// which stage a file operation was at when the failure occurred. This is to allow for easier determining
	/// of whether to rollback on failure.
	/// </remarks>
	public enum FileOperationStage
	{
		/// <summary>
		/// The failed file operation stage is before any work has been done to the target file.
		/// </summary>
		PreCommit,

		/// <summary>
		/// The failed file operation stage is after some work has been done to the target file.
		/// This implies that there is a real chance that the environment is left in an invalid state.
		/// </summary>
		Commit
	}
}
