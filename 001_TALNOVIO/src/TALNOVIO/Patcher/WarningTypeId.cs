namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Enumeration of IDs of possible Warning Events.
	/// </summary>
	public enum WarningTypeId
	{
		/// <summary>
		/// No explicit values, so IDs follow declaration order; inserting a member renumbers the
		/// ones after it.
		/// </summary>
		Unknown,
		BackupDirectoryDeletionFailure,
		ProblemUpdatingBeforeRepair,
		PatchBeingResumed,
		PatchBeingResumedDifferentThanCurrent,
		PatchResumeUserFriendlyError,
		PatchResumeUnknownError,
		PatchApplicationCancelled,
		InterruptedPatchNotFound,
		AddedFileAlreadyExists,
		AddedFileAlreadyExistsAndIsCorrupted,
		DeletedFileNotFound,
		BackupFailure,
        /// <summary>
        /// Same name as ErrorTypeId.FileOperationPreCommitError but a different value (13 here, 68
        /// there), so never cast between the two enums.
        /// </summary>
        FileOperationPreCommitError,
        CouldNotGenerateRollbackStep,
        TargetFileCorruptedFlaggingForRepair,
        PatchFileCorruptedFlaggingForRepair,
        PatchApplicationProblemAttemptingRepair,
        RepairDisabledForOldPatch,
        CannotVerifyFileContentsForOldPatch,
        /// <summary>
        /// Any patcher overtly reports this warning when an application of a V4.0-based Repair Patch is applied after another application of an
        /// effective Repair Patch, without there being any intervening successful version-targeted patch to bring it back to a known version.
        /// This can lead to patches not get applied that should be applied in order to bring the patchee up to the latest version.
        /// Some other warning scenarios will trigger this one.
        /// </summary>
        ApplyingRepairPatchWithoutKnowingCurrentVersion
	}
}
