using System;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Represents the type of operation being undertaken by a Patcher object.
	/// </summary>
	public enum OperationType
	{
        /// <summary>
        /// Unspecified Operation Type.
        /// </summary>
        Unknown = 0,

		/// <summary>
		/// The Patcher object is conducting an Overall Patch process.
		/// </summary>
		OverallPatchProgress,

		/// <summary>
		/// The Patcher object is conducting a Multiple Components Patch process.
		/// </summary>
		MultipleComponentsPatchProcess,

		/// <summary>
		/// The Patcher object is conducting a Multiple Components Update To Latest process.
		/// </summary>
		MultipleComponentsUpdateToLatest,

		/// <summary>
		/// The Patcher object is conducting a Multiple Components Repair process.
		/// </summary>
		MultipleComponentsRepair,

		/// <summary>
		/// The Patcher object is conducting a Delay process.
		/// </summary>
		DelayProcess,

		/// <summary>
		/// The Patcher object is conducting a Patch process.
		/// </summary>
		PatchProcess,

		/// <summary>
		/// The Patcher object is conducting a File process.
		/// </summary>
		FileProcess,

		/// <summary>
		/// The Patcher object is conducting an Overall Download process.
		/// </summary>
		OverallDownloadProgress,

		/// <summary>
		/// The Patcher object is conducting an Indvidual Download process.
		/// </summary>
		IndividualDownloadProgress,

		/// <summary>
		/// The Patcher object is conducting an Overall File Extraction process.
		/// </summary>
		OverallFileExtractionProgress,

		/// <summary>
		/// The Patcher object is conducting an Individual File Extraction process.
		/// </summary>
		IndividualFileExtractionProgress,

		/// <summary>
		/// The Patcher object is conducting a Rolling back Patch process.
		/// </summary>
		RollingBackPatchProgress,

		/// <summary>
		/// The Patcher object is conducting a DirectoryCopy process.
		/// </summary>
		DirectoryCopy,

		/// <summary>
		/// The Patcher object is conducting a DirectoryDelete process.
		/// </summary>
		DirectoryDelete,

		/// <summary>
		/// The Patcher object is conducting a Verification process.
		/// </summary>
		VerifyFile
	}
}
