/*
 * Declares the contract for patching one product: checking for patches, downloading patches or
 * files, applying patches or manifests, resuming or cancelling interrupted applications,
 * repairing, and updating to the latest version. Most operations come as a Begin/End pair plus a
 * blocking form, and progress, completion and cancellation come through the inherited
 * IAsyncProgressUpdatingOperation members. The pp alias points at XmlPreprocess, whose PropertyBag
 * the single-patch and manifest methods accept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using TALNOVIO;
using TALNOVIO.Logging;
using TALNOVIO.Downloaders;
using TALNOVIO.PatchShared;
using TALNOVIO.Utilities;

using pp = XmlPreprocess;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Interface for objects that check for, download and apply patches to a product.
	/// </summary>
	public interface IPatcher : IAsyncProgressUpdatingOperation, IProgressNotifier
	{
		PatcherProductID ProductID { get; }
		System.Version LocalProductVersion { get; }
		System.Version CachedCurrentProductVersion { get; }
		Downloaders.DownloadPriority UpdateDownloadPriority { get; set; }
		DateTime LastCheckForPatches { get; }
        Downloaders.IDownloadManager DownloadManager { get; }
		bool SupportsRepair { get; }
        String GetPatchListManifest {get;}
        string ProductInstallDirectory { get; }

		#region Check For Patches
		/// <summary>
		/// The End methods take no IAsyncResult, so an End call cannot say which Begin it
		/// completes; the patcher itself has to track its pending operation.
		/// </summary>
		IAsyncResult BeginCheckForPatches();
        IAsyncResult BeginCheckForPatches( AsyncCallback callback );
		CheckForPatchesResult EndCheckForPatches();
		CheckForPatchesResult CheckForPatches();
		#endregion
		#region Download
		IAsyncResult BeginDownloadPatches( DownloadablePatchApplicationInfo[] patches );
        IAsyncResult BeginDownloadPatches( DownloadablePatchApplicationInfo[] patches, AsyncCallback callback );
		void EndDownloadPatches();
		void DownloadPatches( DownloadablePatchApplicationInfo[] patches );

		/// <summary>
		/// Files can be downloaded as patch entries or as plain FileManifest arrays;
		/// GetFileManifests below turns patch entries into the array form this method accepts.
		/// </summary>
		IAsyncResult BeginDownloadFiles( FileManifest[] files );
        IAsyncResult BeginDownloadFiles( FileManifest[] files, AsyncCallback callback );
		void EndDownloadFiles();
		void DownloadFiles( FileManifest[] patches );
		#endregion
		#region Apply Patches
        /// <summary>
        /// ApplyPatches takes a whole array, while ApplyPatch and ApplyManifest each apply one
        /// entry and also take properties files and a PropertyBag.
        /// </summary>
        IAsyncResult BeginApplyPatches(PatchApplicationInfo[] patches);
        IAsyncResult BeginApplyPatches(PatchApplicationInfo[] patches, AsyncCallback callback);
		void EndApplyPatches();
        void ApplyPatches(PatchApplicationInfo[] patches);

        IAsyncResult BeginApplyPatch(PatchApplicationInfo patchInfo, IList<string> propertiesFiles, pp.PropertyBag otherProperties);
        void EndApplyPatch();
        void ApplyPatch(PatchApplicationInfo patchInfo, IList<string> propertiesFiles, pp.PropertyBag otherProperties);

        IAsyncResult BeginApplyManifest(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, pp.PropertyBag otherProperties);
        void EndApplyManifest();
        void ApplyManifest(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, pp.PropertyBag otherProperties);
		#endregion
		#region Interrupted Patches
        IAsyncResult BeginResumeInterruptedPatches();
		InterruptedPatchResult EndResumeInterruptedPatches();
		InterruptedPatchResult ResumeInterruptedPatches();

        /// <summary>
        /// Unlike Resume and Cancel, this check has no asynchronous form and returns
        /// ManifestApplicationInfo entries rather than an InterruptedPatchResult.
        /// </summary>
        ManifestApplicationInfo[] CheckForInterruptedPatches();

        IAsyncResult BeginCancelInterruptedPatches();
		InterruptedPatchResult EndCancelInterruptedPatches();
		InterruptedPatchResult CancelInterruptedPatches();
		#endregion
		#region Repair
		/// <summary>
		/// Repair and UpdateToLatest overloads add parameters left to right, so the shorter forms
		/// leave the patch count and the bool flag to the implementation's defaults.
		/// </summary>
		IAsyncResult BeginRepair();
		IAsyncResult BeginRepair( int maxNumPatchesToApply );
		IAsyncResult BeginRepair( int maxNumPatchesToApply, bool updateToLatestFirst );
		IAsyncResult BeginRepair( int maxNumPatchesToApply, bool updateToLatestFirst, AsyncCallback callback );
		int EndRepair();
		int Repair();
		int Repair( int maxNumPatchesToApply );
		int Repair( int maxNumPatchesToApply, bool updateToLatestFirst );
		#endregion
		#region Get Current Version
		IAsyncResult BeginGetCurrentVersion();
		IAsyncResult BeginGetCurrentVersion( AsyncCallback callback );
        Version EndGetCurrentVersion();
		Version GetCurrentVersion();
		#endregion
		#region Update To Latest
		IAsyncResult BeginUpdateToLatest();
		IAsyncResult BeginUpdateToLatest( int maxNumPatchesToApply );
		IAsyncResult BeginUpdateToLatest( int maxNumPatchesToApply, bool repairOnError );
        IAsyncResult BeginUpdateToLatest( int numPatchesToApply, bool repairOnError, AsyncCallback callback );
		int EndUpdateToLatest();
		int UpdateToLatest();
		int UpdateToLatest( int maxNumPatchesToApply );
		int UpdateToLatest( int maxNumPatchesToApply, bool repairOnError );
		#endregion
		#region Get backup size
		/// <summary>
		/// Both size queries are synchronous; the update size takes the same repairOnError flag as
		/// UpdateToLatest, so its result can differ depending on whether repair is allowed.
		/// </summary>
		Int64 GetTotalRepairSizeInBytes();
		Int64 GetTotalUpdateSizeInBytes( bool repairOnError );
		#endregion
		#region Get File Manifests for DownloadablePatches
		FileManifest[] GetFileManifests( DownloadablePatchApplicationInfo[] patches );
		#endregion Get File Manifests for DownloadablePatches
	}
}
