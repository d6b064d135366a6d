/*
 * Wraps a set of abstract patching operations (applying manifests and patches, checking for,
 * downloading and repairing patches, resuming or cancelling interrupted ones, and sizing updates)
 * in matched synchronous and Begin/End asynchronous entry points. Each public entry point wraps
 * the matching Internal* method in a delegate and hands it to Start or StartSynchronous from
 * AsyncProgressUpdatingOperation. Any arguments travel boxed in an object array. The End methods
 * take no IAsyncResult and end whatever CurrentlyExecutingAsyncResult holds at that moment.
 * CheckForInterruptedPatches alone calls its Internal method directly, and the two size queries
 * have only synchronous forms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

using TALNOVIO.Downloaders;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using XmlPreprocess;

namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Subclasses supply the Internal* methods. The public methods here only route them through
    /// Start, StartSynchronous and EndAsynchronousCall, so how a call is actually run is decided in
    /// AsyncProgressUpdatingOperation.
    /// </summary>
    public abstract class BasePatcher : AsyncProgressUpdatingOperation
    {
        /// <summary>
        /// There is one delegate type per Internal* method, with the same parameter list and return
        /// type, so each abstract method can be wrapped and handed to the base helpers. Parameter
        /// names differ in places (repairIfNoPatchPath versus returnRepairSizeOnError), but
        /// positions and types match.
        /// </summary>
        protected delegate void ApplyManifestDelegate(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, PropertyBag otherProperties);
        protected delegate void ApplyPatchDelegate(PatchApplicationInfo patchInfo, IList<string> propertiesFiles, PropertyBag otherProperties);
        protected delegate void ApplyPatchesDelegate(PatchApplicationInfo[] patches);
        protected delegate InterruptedPatchResult CancelInterruptedPatchDelegate();
        protected delegate CheckForPatchesResult CheckForPatchesDelegate();
        protected delegate void DownloadFilesDelegate(FileManifest[] files);
        protected delegate void DownloadPatchesDelegate(DownloadablePatchApplicationInfo[] patches);
        protected delegate Version GetCurrentVersionDelegate();
        protected delegate long GetTotalRepairSizeInBytesDelegate();
        protected delegate long GetTotalUpdateSizeInBytesDelegate(bool repairIfNoPatchPath);
        protected delegate int RepairDelegate(int maxNumPatchesToApply, bool updateToLatestFirst);
        protected delegate InterruptedPatchResult ResumeInterruptedPatchDelegate();
        protected delegate int UpdateToLatestDelegate(int maxNumPatchesToApply, bool repairOnError);

        
        /// <summary>
        /// These are implemented by subclasses and reached only through the wrappers below. For the
        /// non-void ones, the wrappers cast the object returned by the base helpers back to this
        /// return type.
        /// </summary>
        protected abstract void InternalApplyPatch(PatchApplicationInfo patchInfo, IList<string> propertiesFiles, PropertyBag otherProperties);
        protected abstract void InternalApplyManifest(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, PropertyBag otherProperties);
        protected abstract InterruptedPatchResult InternalResumeInterruptedPatches();
        protected abstract InterruptedPatchResult InternalCancelInterruptedPatches();
        protected abstract Version InternalGetCurrentVersion();
        protected abstract ManifestApplicationInfo[] InternalCheckForInterruptedPatches();
        protected abstract CheckForPatchesResult InternalCheckForPatches();
        protected abstract int InternalUpdateToLatest(int maxPatchesToApply, bool repairOnPatchError);
        protected abstract int InternalRepair(int maxNumPatchesToApply, bool updateToLatestFirst);
        protected abstract void InternalDownloadPatches(DownloadablePatchApplicationInfo[] patches);
        protected abstract void InternalDownloadFiles(FileManifest[] files);
        protected abstract void InternalApplyPatches(PatchApplicationInfo[] patches);
        protected abstract Int64 InternalGetTotalUpdateSizeInBytes(bool returnRepairSizeOnError);
        protected abstract Int64 InternalGetTotalRepairSizeInBytes();


        /// <summary>
        /// Passes the state chain to AsyncProgressUpdatingOperation; this class adds no fields of
        /// its own.
        /// </summary>
        public BasePatcher(OperationStateChain stateChain)
            : base(stateChain)
        {
        }

        #region Asynchronous and Synchronous Patch Application
        /*************************************************************************/
        public IAsyncResult BeginApplyManifest(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, PropertyBag otherProperties)
        {
            // Unlike most Begin methods here, this one has no callback overload. Start receives
            // only the delegate and the argument array, which lists the arguments in
            // ApplyManifestDelegate's parameter order.
            return Start(new ApplyManifestDelegate(InternalApplyManifest), new object[] { manifestInfo, propertiesFiles, otherProperties });
        }

        public void EndApplyManifest()
        {
            // InternalApplyManifest returns void, so nothing is read back from
            // EndAsynchronousCall.
            EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        public void ApplyManifest(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, PropertyBag otherProperties)
        {
            // Takes the same delegate and arguments as BeginApplyManifest but goes through
            // StartSynchronous; its return value is ignored because the operation is void.
            StartSynchronous(new ApplyManifestDelegate(InternalApplyManifest), new Object[] { manifestInfo, propertiesFiles, otherProperties });
        }

        public IAsyncResult BeginApplyPatch(PatchApplicationInfo patchInfo, IList<string> propertiesFiles, PropertyBag otherProperties)
        {
            // Mirrors BeginApplyManifest for a single patch, again with no callback, and with
            // arguments in ApplyPatchDelegate's order.
            return Start(new ApplyPatchDelegate(InternalApplyPatch), new object[] { patchInfo, propertiesFiles, otherProperties });
        }

        public void EndApplyPatch()
        {
            EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        public void ApplyPatch(PatchApplicationInfo patchInfo, IList<string> propertiesFiles, PropertyBag otherProperties)
        {
            StartSynchronous(new ApplyPatchDelegate(InternalApplyPatch), new Object[] { patchInfo, propertiesFiles, otherProperties });
        }

        /*************************************************************************/
        #endregion

        /*************************************************************************/
        #region Asynchronous and Synchronous Get Current Version
        public IAsyncResult BeginGetCurrentVersion()
        {
            // Forwards a null callback.
            return BeginGetCurrentVersion(null);
        }

        public IAsyncResult BeginGetCurrentVersion(AsyncCallback callback)
        {
            // Uses the (delegate, callback) form of Start with no argument array, because
            // InternalGetCurrentVersion takes no parameters.
            return Start(new GetCurrentVersionDelegate(InternalGetCurrentVersion), callback);
        }

        /// <summary>
        /// Wait for the worker thread to finish and get our output
        /// </summary>
        public Version EndGetCurrentVersion()
        {
            // This is a direct cast, so a result that is not a Version throws
            // InvalidCastException, while null passes through as null.
            return (Version)EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        public Version GetCurrentVersion()
        {
            // Uses 'as' rather than a cast, so unlike EndGetCurrentVersion a non-Version result
            // comes back as null instead of throwing. The empty argument array matches the
            // parameterless delegate.
            return StartSynchronous(new GetCurrentVersionDelegate(InternalGetCurrentVersion), new Object[] { }) as Version;
        }
        #endregion





        #region Asynchronous and Synchronous Check For Patches
        /*************************************************************************/
        public IAsyncResult BeginCheckForPatches()
        {
            // Forwards a null callback to the overload below.
            return BeginCheckForPatches(null);
        }

        public IAsyncResult BeginCheckForPatches(AsyncCallback callback)
        {                    
            // No argument array is needed, because CheckForPatchesDelegate is parameterless.
            return Start(new CheckForPatchesDelegate(InternalCheckForPatches), callback);
        }

        /// <summary>
        /// Wait for the background operation to finish and return the patch check result
        /// </summary>
        public CheckForPatchesResult EndCheckForPatches()
        {
            // The cast throws InvalidCastException if the call produced anything other than a
            // CheckForPatchesResult or null.
            return (CheckForPatchesResult)EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        public CheckForPatchesResult CheckForPatches()
        {
            // Unlike GetCurrentVersion, this overload of StartSynchronous is called without any
            // argument array.
            return (CheckForPatchesResult)StartSynchronous(new CheckForPatchesDelegate(InternalCheckForPatches));
        }
        #endregion

        /*************************************************************************/
        #region Asynchronous and Synchronous Patch Download
        public IAsyncResult BeginDownloadPatches(DownloadablePatchApplicationInfo[] patches)
        {
            return BeginDownloadPatches(patches, null);
        }

        public IAsyncResult BeginDownloadPatches(DownloadablePatchApplicationInfo[] patches, AsyncCallback callback)
        {
            // The patch array is wrapped in a one-element object array so it reaches
            // InternalDownloadPatches as a single argument. Passed directly, an array of a
            // reference type would itself be taken as the whole argument list.
            return Start(new DownloadPatchesDelegate(InternalDownloadPatches), callback, new object[] { patches });
        }

        public void EndDownloadPatches()
        {
            EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        public void DownloadPatches(DownloadablePatchApplicationInfo[] patches)
        {
            // The same one-element wrapping keeps the patch array a single argument on the
            // synchronous path.
            StartSynchronous(new DownloadPatchesDelegate(InternalDownloadPatches), new Object[] { patches });
        }
        #endregion
        #region Asynchronous and Synchronous File Download
        /*************************************************************************/
        public IAsyncResult BeginDownloadFiles(FileManifest[] files)
        {
            return BeginDownloadFiles(files, null);
        }

        /// <summary>
        /// Downloads a group of files asynchronously
        /// </summary>
        public IAsyncResult BeginDownloadFiles(FileManifest[] files, AsyncCallback callback)
        {
            // Wraps files in a one-element object array for the same reason as
            // BeginDownloadPatches.
            return Start(new DownloadFilesDelegate(InternalDownloadFiles), callback, new object[] { files });
        }

        /// <summary>
        /// Finishes a download initiated by BeginDownloadFiles
        /// </summary>
        public void EndDownloadFiles()
        {
            // Debug.Assert is compiled only into DEBUG builds; in release builds a null result
            // goes straight to EndAsynchronousCall.
            Debug.Assert(CurrentlyExecutingAsyncResult != null);
            EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        /// <summary>
        /// Downloads a group of files synchronously
        /// </summary>
        public void DownloadFiles(FileManifest[] files)
        {
            StartSynchronous(new DownloadFilesDelegate(InternalDownloadFiles), new Object[] { files });
        }
        /*************************************************************************/
        #endregion
        #region Asynchronous and Synchronous Patch Application (Plural)
        /*************************************************************************/
        public IAsyncResult BeginApplyPatches(PatchApplicationInfo[] patches)
        {
            // Forwards a null callback to the overload below.
            return BeginApplyPatches(patches, null);
        }

        public IAsyncResult BeginApplyPatches(PatchApplicationInfo[] patches, AsyncCallback callback)
        {
            // The patch array is wrapped as the single argument of InternalApplyPatches, not
            // spread as the argument list.
            return Start(new ApplyPatchesDelegate(InternalApplyPatches), callback, new object[] { patches });
        }

        public void EndApplyPatches()
        {
            EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        public void ApplyPatches(PatchApplicationInfo[] patches)
        {
            StartSynchronous(new ApplyPatchesDelegate(InternalApplyPatches), new Object[] { patches });
        }
        /*************************************************************************/
        #endregion

        #region Asynchronous and Synchronous Update to Latest
        /*************************************************************************/
        public IAsyncResult BeginUpdateToLatest()
        {
            // -1 and true are the defaults fed down the overload chain to InternalUpdateToLatest,
            // which alone decides what a limit of -1 means.
            return BeginUpdateToLatest(-1);
        }

        public IAsyncResult BeginUpdateToLatest(int maxNumPatchesToApply)
        {
            return BeginUpdateToLatest(maxNumPatchesToApply, true);
        }
        public IAsyncResult BeginUpdateToLatest(int maxNumPatchesToApply, bool repairOnError)
        {
            return BeginUpdateToLatest(maxNumPatchesToApply, repairOnError, null);
        }


        public IAsyncResult BeginUpdateToLatest(int numPatchesToApply, bool repairOnError, AsyncCallback callback)
        {
            // The int and bool are boxed into the argument array in UpdateToLatestDelegate's
            // order: the patch limit first, then repairOnError.
            return Start(new UpdateToLatestDelegate(InternalUpdateToLatest), callback, new object[] { numPatchesToApply, repairOnError });
        }

        /// <summary>
        /// Wait for our update to latest to finish and return the number of patches applied
        /// </summary>
        public int EndUpdateToLatest()
        {
            // This is an unboxing cast: a null result throws NullReferenceException, and any value
            // other than a boxed int throws InvalidCastException.
            return (int)EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        public int UpdateToLatest()
        {
            // Uses the same defaults as BeginUpdateToLatest: -1 for the limit and true for
            // repairOnError.
            return UpdateToLatest(-1);
        }

        public int UpdateToLatest(int maxNumPatchesToApply)
        {
            return UpdateToLatest(maxNumPatchesToApply, true);
        }

        public int UpdateToLatest(int maxNumPatchesToApply, bool repairOnError)
        {
            // Runs InternalUpdateToLatest through StartSynchronous and unboxes the returned object
            // to int, with the same exceptions as EndUpdateToLatest.
            return (int)StartSynchronous(new UpdateToLatestDelegate(InternalUpdateToLatest), new object[] { maxNumPatchesToApply, repairOnError });
        }
        /*************************************************************************/
        #endregion

        #region Syncrhonous and Asynchronous Repair

        public IAsyncResult BeginRepair()
        {
            // Repair's defaults mirror UpdateToLatest's: -1 for the limit and true, which here
            // sets updateToLatestFirst.
            return BeginRepair(-1);
        }

        public IAsyncResult BeginRepair(int maxNumPatchesToApply)
        {
            return BeginRepair(maxNumPatchesToApply, true);
        }
        public IAsyncResult BeginRepair(int maxNumPatchesToApply, bool updateToLatestFirst)
        {
            return BeginRepair(maxNumPatchesToApply, updateToLatestFirst, null);
        }


        public IAsyncResult BeginRepair(int maxNumPatchesToApply, bool updateToLatestFirst, AsyncCallback callback)
        {
            // Arguments are boxed in RepairDelegate's order: the patch limit, then
            // updateToLatestFirst.
            return Start(new RepairDelegate(InternalRepair), callback, new object[] { maxNumPatchesToApply, updateToLatestFirst });
        }

        /// <summary>
        /// Wait for our repair to finish and return its result
        /// </summary>
        public int EndRepair()
        {
            // The unboxing cast throws if the repair produced null or a non-int value.
            return (int)EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        public int Repair()
        {
            return Repair(-1);
        }

        public int Repair(int maxNumPatchesToApply)
        {
            return Repair(maxNumPatchesToApply, true);
        }

        public int Repair(int maxNumPatchesToApply, bool updateToLatestFirst)
        {
            return (int)StartSynchronous(new RepairDelegate(InternalRepair), new object[] { maxNumPatchesToApply, updateToLatestFirst });
        }
        #endregion 

        #region Asynchronous and Synchronous Resume Interrupted Patches
        /*************************************************************************/
        public IAsyncResult BeginResumeInterruptedPatches()
        {
            // Start gets only the delegate: there is no callback overload, and the operation takes
            // no arguments.
            return Start(new ResumeInterruptedPatchDelegate(InternalResumeInterruptedPatches));
        }

        /// <summary>
        /// Wait for our results and return them
        /// </summary>
        public InterruptedPatchResult EndResumeInterruptedPatches()
        {
            return (InterruptedPatchResult)EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        public InterruptedPatchResult ResumeInterruptedPatches()
        {
            // The result is cast to InterruptedPatchResult, so a result of any other type throws
            // InvalidCastException.
            return (InterruptedPatchResult)StartSynchronous(new ResumeInterruptedPatchDelegate(InternalResumeInterruptedPatches));
        }

        public ManifestApplicationInfo[] CheckForInterruptedPatches()
        {
            // Calls the subclass directly on the caller's thread instead of through
            // StartSynchronous, so none of the base helpers' handling wraps this check.
            return InternalCheckForInterruptedPatches();
        }
        /*************************************************************************/
        #endregion

        #region Asynchronous and Synchronous - Cancel Interrupted Patches
        /*************************************************************************/
        /// <summary>
        /// Begin an asynchronous operation to reverse any uncompleted interrupted patches on the target
        /// </summary>
        public IAsyncResult BeginCancelInterruptedPatches()
        {
            // As with resuming, Start receives only the delegate, because there is neither a
            // callback nor any argument.
            return Start(new CancelInterruptedPatchDelegate(InternalCancelInterruptedPatches));
        }

        /// <summary>
        /// Finish the asynchronous operation to cancel interrupted patches
        /// </summary>
        /// <returns>The result of the cancellation</returns>
        public InterruptedPatchResult EndCancelInterruptedPatches()
        {
            return (InterruptedPatchResult)EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        /// <summary>
        /// Synchonously cancel any interrupted patches on the target
        /// </summary>
        public InterruptedPatchResult CancelInterruptedPatches()
        {
            // The StartSynchronous overload without an argument array is used, matching the
            // parameterless delegate.
            return (InterruptedPatchResult)StartSynchronous(new CancelInterruptedPatchDelegate(InternalCancelInterruptedPatches));
        }

        /*************************************************************************/
        #endregion

        public Int64 GetTotalUpdateSizeInBytes(bool repairIfNoPatchPath)
        {
            // Only a synchronous form exists. The flag is passed on unchanged as
            // InternalGetTotalUpdateSizeInBytes's returnRepairSizeOnError, and the result is
            // unboxed to Int64, so a null result throws.
            return (Int64)StartSynchronous(new GetTotalUpdateSizeInBytesDelegate(InternalGetTotalUpdateSizeInBytes), new object[] { repairIfNoPatchPath });
        }

        public Int64 GetTotalRepairSizeInBytes()
        {
            // The method is parameterless, so StartSynchronous receives no argument array; the
            // result is unboxed the same way as in GetTotalUpdateSizeInBytes.
            return (Int64)StartSynchronous(new GetTotalRepairSizeInBytesDelegate(InternalGetTotalRepairSizeInBytes));
        }

    }
}
