namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Matches the NotAttempted, RollbackSucceeded and RollbackFailed FileGroupApplicationError IDs
	/// in ErrorTypeId.
	/// </summary>
	public enum RollbackResult
	{
        /// <summary>
        /// A Rollback was not attempted.
        /// </summary>
		NotAttempted,
        /// <summary>
        /// A Rollback was attempted, and succeeded.
        /// </summary>
		AttemptedAndSucceeded,
        /// <summary>
        /// A Rollback was attempted, but failed.
        /// </summary>
		AttemptedAndFailed

	}
}
