/*
 * Enumerates the error kinds a patcher can report, covering product configuration, patch lookup
 * and download, file group application, backups and rollback, and patch execution. Members take
 * implicit values from zero in declaration order, so each number depends on its position.
 */
namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Enumeration of IDs of possible Error Events.
	/// </summary>
	public enum ErrorTypeId
	{
		/// <summary>
		/// UnknownError is 0, the enum's default value, so an unassigned field reads as
		/// UnknownError.
		/// </summary>
		UnknownError,
		InvalidProductID,
		InvalidRollbackPatchNameSuffix,
		PatchPathNotFound,
		VersionAgnosticPatchNotFound,
		RepairPatchNotFound,
		PatchListNotFound,
		PatchServerAuthenticationError,
		DownloadFileCorruption,
		PatchExecutionGeneralError,
		FileNotFoundAfterPatchExtraction,
		UnknownApplicationRequirement,
		VersionMismatch,
		ProductConfigurationLoadError,
		ProductConfigurationFileNotFound,
		PatchProgressAlreadyLoaded,
		EnsureNotRunningResponseNotFound,
		NotSubscribedToEnsureNotRunningEvent,
		CannotCreateRollbackManifest,
		ProgressStateInvalidTooManySteps,
		ProgressStateInvalidTooFewSteps,
		InvalidApplicationStep,
		InvalidFileGroupApplicationStep,
		InvalidWriteIniValueApplicationStep,
		InvalidWriteRegistryValueApplicationStep,
		FileGroupTargetDirectoryNotFound,
		FileGroupNotFound,
		InvalidFileGroupInstruction,
		MultipleFileGroupInstructionsForSameFile,
		FileOperationCommitError,
		FileLocked,
		InvalidLockedFileHandlingMethod,
		PatchAndRenameBothNull,
		PatchAndRenameInconsistant,
		ErrorRepairingPatchFile,
		InvalidPatchServerProtocolScheme,
		PatchServerCommunicationError,
		PatchServerErrorResponse,
		PatchServerUnexpectedResponse,
		InvalidPatchProgressState,
		PatchProgressDocumentAlreadyExists,
		BeginExecutingStepInvalidState,
		BeginExecutingStepAlreadyExecutingStep,
		CompleteCurrentStepInvalidState,
		CompleteCurrentStepCurrentStepNotFound,
		RollbackManifestCorruption,
		RollbackError,
		CannotCreateBackupDirectory,
		FileNotFoundForBackup,
		BackupDestinationFileLocked,
		FailureDeletingAddedFileOnRollback,
		UnknownErrorRestoringFile,
		BackupFileNotFoundForRollback,
		RestoredFileValidationFailure,
		BackupSourceFileLocked,
		UnknownErrorBackingUpFile,
		InvalidLocalVersion,
		ErrorRepairingTargetFile,
		/// <summary>
		/// This member and FileGroupApplicationErrorRollbackSucceeded and
		/// FileGroupApplicationErrorRollbackFailed line up by name with the three RollbackResult
		/// values.
		/// </summary>
		FileGroupApplicationErrorRollbackNotAttempted,
		RunOperationFailed,
		CopyFileOperationFailed,
		DeleteFileOperationFailed,
		UnrecoverableCorruptedTargetFileError,
		UnrecoverableCorruptedPatchFileError,
        InvalidRepairPatchTargetVersion,
        XdeltaNotFound,
        PatchExecutableFileNotFound,
        PatchExecutionExitCodeNonZero,
        FileOperationPreCommitError,
        FileGroupApplicationErrorRollbackSucceeded,
        FileGroupApplicationErrorRollbackFailed,
        UnsupportedPatchVersion,
        PatchFileNotFound,
        InvalidPatchFormat,
        /// <summary>
        /// As the 75th member, NoWritePermissionsInFileOrDirectory has value 74; adding a member
        /// anywhere but the end shifts every later value, which matters wherever the numbers are
        /// stored or compared.
        /// </summary>
        NoWritePermissionsInFileOrDirectory
	}
}
