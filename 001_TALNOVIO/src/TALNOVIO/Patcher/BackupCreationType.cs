namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Members run from fewest to most backups; each level also creates what the level before it
	/// does.
	/// </summary>
	internal enum BackupCreationType
	{
		/// <summary>
		/// Do not create any backups.
		/// </summary>
		NoBackups,

		/// <summary>
		/// Create backups only so that updating files can be done atomically. These backups will be
		/// deleted once the patch has been completed, regardless of whether it was succesfully or failed.
		/// </summary>
		JustUntilPatchComplete,

		/// <summary>
		/// In addition to backups for the purpose of making the file updating atomic, create backups
		/// that may be rolled back to allow for the failed application of a patch.
		/// </summary>
		BackupsForRollback
	
	}
}
