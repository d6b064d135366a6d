/*
 * Fetches patch information from a server that is only a set of fixed files, one URI each for
 * authentication, current version and patch list manifest, all taken from the product's server
 * settings. Each operation has a Begin/End asynchronous pair and a synchronous form. These wrap a
 * delegate and hand it to the base class's Start, EndAsynchronousCall or StartSynchronous, while
 * the Internal methods do the actual work. GetResponse downloads one URI into a temporary file and
 * parses it as an NCPatchServerResponse. InternalGetPatchPath chains authentication, the current
 * version and the manifest, then picks the patches for one product by patch type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml.Serialization;

using TALNOVIO.Downloaders;
using TALNOVIO.Logging;
using TALNOVIO.Patcher.Data.Client;
using TALNOVIO.Patcher.Resources;
using TALNOVIO.PatchShared;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
    internal class PatchServerConnectionFlatFile : PatchServerConnection
    {
        /// <summary>
        /// Backs IsAuthenticated; InternalAuthenticate sets it to true and nothing in this class
        /// clears it.
        /// </summary>
        protected bool m_is_authenticated;

        /// <summary>
        /// The three request URIs are copied from the settings at construction, so later changes to
        /// the settings object do not reach this connection; GetUri maps a Task value to one of
        /// them.
        /// </summary>
        protected Uri m_authenticateUri;
        protected Uri m_currentVersionUri;
        protected Uri m_patchListManifestUri;
        /// <summary>
        /// Used by GetResponse for every request this connection makes.
        /// </summary>
        protected IDownloadManager m_downloadManager;

        public override bool IsAuthenticated
        {
            get { return m_is_authenticated; }
        }

        public PatchServerConnectionFlatFile(ProductServerSettings serverSettings, IDownloadManager downloadManager, OperationStateChain operationStateChain)
            : base(operationStateChain)
        {
            m_authenticateUri = serverSettings.AuthenticateUri;
            m_currentVersionUri = serverSettings.CurrentVersionUri;
            m_patchListManifestUri = serverSettings.PatchListManifestUri;

            m_downloadManager = downloadManager;
        }

        /// <summary>
        /// Only the three Task values below are supported; any other value throws an
        /// ArgumentException naming the "task" parameter.
        /// </summary>
        protected Uri GetUri(Task task)
        {
            switch (task)
            {
                case Task.Authenticate:
                    return m_authenticateUri;
                case Task.GetCurrentVersion:
                    return m_currentVersionUri;
                case Task.GetPatchListManifest:
                    return m_patchListManifestUri;
                default:
                    throw new ArgumentException(string.Format("Task '{0}' not supported", task.ToString()), "task");
            }
        }

        /// <summary>
        /// The download runs between BeginOperation and EndOperation so the named operation covers
        /// only the transfer, while parsing happens afterwards. Parsing is still inside the using
        /// block, so the temporary file exists while it is read and is disposed once the parsed
        /// response has been returned.
        /// </summary>
        protected NCPatchServerResponse GetResponse(Uri requestUri, string operationTitle)
        {
            try
            {
                using (TemporaryFile tempFile = new TemporaryFile())
                {
                    BeginOperation(operationTitle);
                    try
                    {
                        FileInfo fileInfo = new FileInfo(tempFile.Name);
                        // Builds a task for a single file aimed at the temporary path, with no
                        // MD5, -1 in the next slot, a transient lifetime and no credentials.
                        DownloadTask downloadTask =
                            m_downloadManager.CreateTask(
                            new FileManifest[]
					                  {
						                  new FileManifest(requestUri,
							                fileInfo,
							                null, // Md5
							                -1,
							                null
							                )
					                  },
					                  null,
					                  TALNOVIO.Downloaders.DownloadLifetime.Transient,
					                  null /* no credentials */,
					                  false);
                        // Resume is off because every call writes to a fresh temporary file, and
                        // the file is parsed right after Download returns, so the response must be
                        // complete by then.
                        downloadTask.MinimizeHeaderRequests = true;
                        downloadTask.SupportResume = false;
                        downloadTask.Download();

                    }
                    finally
                    {
                        EndOperation();
                    }
                    // Both download failures and XML parse failures from here end up in the
                    // catch-all below.
                    PatchServerResponseDocument responseDocument = new PatchServerResponseDocument(tempFile.Name);
                    return responseDocument.Response;
                }
            }
            catch (OperationCanceledException)
            {
                // This catch sits before the general one so that a cancellation reaches the caller
                // unchanged and is not reported as a communication error.
                throw; // Rethrow exception
            }
            catch (Exception e)
            {
                // Every other failure becomes a PatchServerCommunicationError carrying the
                // operation title, with the original exception kept as the inner exception of the
                // PatchServerException.
                throw new UserFriendlyException(
                    ErrorTypeId.PatchServerCommunicationError,
                    SR.UFExceptionPatchServerCommunicationError(operationTitle),
                    new PatchServerException(SR.ExceptionPatchServerCommunicationError(operationTitle), e));
            }
        }

        #region Authenticate

        /// <summary>
        /// The return type must match the cast in EndAuthenticate, because EndAsynchronousCall
        /// hands back the delegate's result as an object.
        /// </summary>
        protected delegate bool AuthenticateDelegate();

        /// <summary>
        /// Starts the work through the base class and returns its IAsyncResult, which the matching
        /// End method later unwraps.
        /// </summary>
        public override IAsyncResult BeginAuthenticate()
        {
            return Start(new AuthenticateDelegate(Authenticate));
        }

        public override bool EndAuthenticate(IAsyncResult result)
        {
            return (bool)EndAsynchronousCall(result);
        }

        /// <summary>
        /// Ends whichever call the base class currently reports through
        /// CurrentlyExecutingAsyncResult.
        /// </summary>
        public override bool EndAuthenticate()
        {
            return EndAuthenticate(CurrentlyExecutingAsyncResult);
        }

        public override bool Authenticate()
        {
            return (bool)StartSynchronous(new AuthenticateDelegate(InternalAuthenticate));
        }

        /// <summary>
        /// Makes no request to the authenticate URI; it only sets the flag, so it returns true on
        /// every call.
        /// </summary>
        protected bool InternalAuthenticate()
        {
            m_is_authenticated = true;
            return IsAuthenticated;
        }

        protected NCPatchServerResponseDownloadGate InternalGetDownloadGate()
        {
            try
            {
                return null;
            }
            catch (SecurityException e)
            {
                Logger.LogAndSwallowException("Logging and returning false", e);
                return null;
            }
        }

        #endregion

        #region GetCurrentVersion

        /// <summary>
        /// Same pattern as the authentication region, but the result is the version string from the
        /// server response.
        /// </summary>
        protected delegate string GetCurrentVersionDelegate();

        public override IAsyncResult BeginGetCurrentVersion()
        {
            return Start(new GetCurrentVersionDelegate(GetCurrentVersion));
        }

        public override string EndGetCurrentVersion(IAsyncResult result)
        {
            return (string)EndAsynchronousCall(result);
        }

        public override string EndGetCurrentVersion()
        {
            return EndGetCurrentVersion(CurrentlyExecutingAsyncResult);
        }

        public override string GetCurrentVersion()
        {
            return (string)StartSynchronous(new GetCurrentVersionDelegate(InternalGetCurrentVersion));
        }

        /// <summary>
        /// A response carrying a CurrentVersion element wins even if it also has an Error. If it
        /// has only an Error, the server's code and message are reported; if it has neither, an
        /// unexpected-response error is thrown.
        /// </summary>
        protected string InternalGetCurrentVersion()
        {
            Uri requestUri = GetUri(Task.GetCurrentVersion);
            NCPatchServerResponse response = GetResponse(requestUri, "Getting Current Version");
            if (response.CurrentVersion != null)
            {
                return response.CurrentVersion.CurrentVersion;
            }
            else
            {
                if (response.Error != null)
                {
                    throw new UserFriendlyException(
                        ErrorTypeId.PatchServerErrorResponse,
                        SR.UFExceptionPatchServerErrorResponse(response.Error.Code, response.Error.Message),
                        new PatchServerException(SR.ExceptionPatchServerErrorResponse(response.Error.Code, response.Error.Message)));
                }
                else
                {
                    throw new UserFriendlyException(
                        ErrorTypeId.PatchServerUnexpectedResponse,
                        SR.UFExceptionPatchServerUnexpectedResponse,
                        new PatchServerException(SR.ExceptionPatchServerUnexpectedResponse));
                }
            }
        }

        #endregion

        #region GetPatchListManifest

        protected delegate NCPatchServerResponsePatchListManifest GetPatchListManifestDelegate();

        public override IAsyncResult BeginGetPatchListManifest()
        {
            return Start(new GetPatchListManifestDelegate(GetPatchListManifest));
        }

        public override NCPatchServerResponsePatchListManifest EndGetPatchListManifest(IAsyncResult result)
        {
            return (NCPatchServerResponsePatchListManifest)EndAsynchronousCall(result);
        }

        public override NCPatchServerResponsePatchListManifest EndGetPatchListManifest()
        {
            return EndGetPatchListManifest(CurrentlyExecutingAsyncResult);
        }

        public override NCPatchServerResponsePatchListManifest GetPatchListManifest()
        {
            return (NCPatchServerResponsePatchListManifest)StartSynchronous(new GetPatchListManifestDelegate(InternalGetPatchListManifest));
        }

        /// <summary>
        /// Follows the same three-way outcome as InternalGetCurrentVersion, but checks the
        /// PatchListManifest element instead.
        /// </summary>
        protected NCPatchServerResponsePatchListManifest InternalGetPatchListManifest()
        {
            Uri requestUri = GetUri(Task.GetPatchListManifest);
            NCPatchServerResponse response = GetResponse(requestUri, "Getting Patch List");
            if (response.PatchListManifest != null)
            {
                return response.PatchListManifest;
            }
            else
            {
                if (response.Error != null)
                {
                    throw new UserFriendlyException(
                        ErrorTypeId.PatchServerErrorResponse,
                        SR.UFExceptionPatchServerErrorResponse(response.Error.Code, response.Error.Message),
                        new PatchServerException(SR.ExceptionPatchServerErrorResponse(response.Error.Code, response.Error.Message)));
                }
                else
                {
                    throw new UserFriendlyException(
                        ErrorTypeId.PatchServerUnexpectedResponse,
                        SR.UFExceptionPatchServerUnexpectedResponse,
                        new PatchServerException(SR.ExceptionPatchServerUnexpectedResponse));
                }
            }
        }

        #endregion

        #region GetPatchPath

        /// <summary>
        /// Start and StartSynchronous forward the four arguments in this order to the delegate.
        /// </summary>
        protected delegate PatchType[] GetPatchPathDelegate(PatcherProductID productID, Version fromVersion, Version targetVersion, PatchTypes patchType);

        public override IAsyncResult BeginGetPatchPath(PatcherProductID productID, Version fromVersion, Version targetVersion, PatchTypes patchType)
        {
            return Start(new GetPatchPathDelegate(GetPatchPath), productID, fromVersion, targetVersion, patchType);
        }

        public override PatchType[] EndGetPatchPath(IAsyncResult result)
        {
            return (PatchType[])EndAsynchronousCall(result);
        }

        public override PatchType[] EndGetPatchPath()
        {
            return EndGetPatchPath(CurrentlyExecutingAsyncResult);
        }

        public override PatchType[] GetPatchPath(PatcherProductID productID, Version fromVersion, Version targetVersion, PatchTypes patchType)
        {
            return (PatchType[])StartSynchronous(new GetPatchPathDelegate(InternalGetPatchPath), productID, fromVersion, targetVersion, patchType);
        }

        #region Organizes, if needed, split versions tragetted patches.

        // a sample split patch will look like:
        // BadWolfFull.BadWolf.2.35.0.0To2.34.0.2_1.ncpatch
        // BadWolfFull.BadWolf.2.35.0.0To2.34.0.2_2.ncpatch
        // BadWolfFull.BadWolf.2.35.0.0To2.34.0.2_3.ncpatch
        

        private List<PatchType> OrganizeSplitPatches(List<PatchType> lPatchList)
        {
            // Orders the parts of a split patch by their "_N.ncpatch" suffix. For each N from 1 up
            // to the list's count, it takes the first patch whose RelativePath contains
            // "_N.ncpatch". For example, parts listed as _3, _1, _2 come back as _1, _2, _3. An
            // entry without such a suffix, or whose N is greater than the count, is dropped. Lists
            // of zero or one entry are returned as they are.
            List<PatchType> lFinalList = new List<PatchType>();

            // if lPatchList is <= 1, it's definetly not a splitpatch...
            int lCount = lPatchList.Count;
            if (lCount <= 1)
            {
                // Returns the same list instance, not a copy.
                return lPatchList;
            }
            
            // split patch numbering begins at 1
            for (int j = 1; j != lPatchList.Count+1; j++)
            {
                foreach (PatchType patch in lPatchList)
                {
                    // Contains is an ordinal, case-sensitive test, so a suffix written as
                    // "_2.NCPATCH" would not match.
                    if (patch.RelativePath.Contains("_" + j.ToString() + ".ncpatch"))
                    {
                        lFinalList.Add(patch);
                        break; // no need to go through the rest of the foreach loop, we've found the patch, so exit from it...
                    }
                }
            }

            return lFinalList;
            
        }
        #endregion


        /// <summary>
        /// The child operations are mapped onto progress ranges in sequence: 0–10 for
        /// authentication, 10–20 for the current version, 20–40 for the manifest and 40–60 for the
        /// search, then progress is set to 80 before returning. The outer BeginOperation here is
        /// closed by the last finally block, and the search operation is closed by the inner one.
        /// </summary>
        protected PatchType[] InternalGetPatchPath(PatcherProductID productID, Version fromVersion, Version targetVersion, PatchTypes patchType)
        {
            OperationState operationState = BeginOperation();
            try
            {
                operationState.MapNextChildOperationProgress(0, 10);
                if (InternalAuthenticate())
                {
                    // A null target means the latest version: the server's current version string
                    // is fetched and turned into a Version.
                    if (targetVersion == null)
                    {
                        operationState.MapNextChildOperationProgress(10, 20);
                        targetVersion = VersionUtilities.CreateFullVersion(InternalGetCurrentVersion());
                    }
                    operationState.ProgressPercent = 20;

                    // Only version-targeted searches require fromVersion. When it already equals
                    // the target, the method returns null rather than an empty array.
                    if (patchType == PatchTypes.VersionTargeted)
                    {
                        ArgumentValidation.CheckForNullReference(fromVersion, "fromVersion");
                        if (fromVersion == targetVersion)
                        {
                            return null;
                        }
                    }

                    operationState.MapNextChildOperationProgress(20, 40);
                    NCPatchServerResponsePatchListManifest patchList = InternalGetPatchListManifest();
                    PatchesType currentProductPatches = null;
                    
                    operationState.MapNextChildOperationProgress(40, 60);
                    // Opens a nested operation whose title describes the search for this patch
                    // type; the inner finally closes it.
                    switch (patchType)
                    {
                        case PatchTypes.Repair:
                            BeginOperation(SR.OperationPatchServerSearchingForRepairPatch(targetVersion.ToString()));
                            break;
                        case PatchTypes.VersionTargeted:
                            BeginOperation(SR.OperationPatchServerSearchingForVersionTargetedPatches(fromVersion.ToString(), targetVersion.ToString()));
                            break;
                        case PatchTypes.VersionAgnostic:
                            BeginOperation(SR.OperationPatchServerSearchingForVersionAgnosticPatch(targetVersion.ToString()));
                            break;
                    }
                    try
                    {
                        // Takes the first manifest entry whose product and sub-product names both
                        // match, ignoring case; any later duplicate entries are ignored.
                        foreach (PatchesType patches in patchList.Patches)
                        {
                            if (patches.ProductName.ToString().Equals(productID.ProductName, StringComparison.OrdinalIgnoreCase)
                                && patches.SubProductName.ToString().Equals(productID.SubProductName, StringComparison.OrdinalIgnoreCase))
                            {
                                currentProductPatches = patches;
                                break;
                            }
                        }

                        if (currentProductPatches != null)
                        {
                            ArrayList applicablePatches = new ArrayList();
                            switch (patchType)
                            {
                                case PatchTypes.VersionTargeted:
                                    // Builds a chain in one pass over the manifest order. Each
                                    // VersionTargeted patch that starts at the current chain
                                    // version is added, and the chain then moves on to that
                                    // patch's target. For example, from 2.33 to 2.35 with entries
                                    // 2.33→2.34 then 2.34→2.35 gives two patches. If the same
                                    // entries were listed in the other order, the chain would stop
                                    // at 2.34 and fail.
                                    bool patchPathSuccessfullyBuild = false;
                                    Version currentPatchFromVersion = fromVersion;
                                    foreach (PatchType patch in currentProductPatches.Patch)
                                    {
                                        if (patch.Type.ToString() == PatchTypes.VersionTargeted.ToString())
                                        {
                                            Version patchFromVersion = VersionUtilities.CreateFullVersion(patch.FromVersion.ToString());
                                            if (patchFromVersion == currentPatchFromVersion)
                                            {
                                                // A name containing "To<target>_" marks one part of
                                                // a split patch. All manifest patches with the same
                                                // FromVersion and TargetVersion values, whatever
                                                // their type, are then gathered and put in part
                                                // order.
                                                if (patch.PatchName.Contains("To" + patch.TargetVersion + "_"))
                                                {
                                                    List<PatchType> lSplitPatches = new List<PatchType>();
                                                    foreach(PatchType patchpatch in currentProductPatches.Patch)
                                                    {
                                                        if(patchpatch.FromVersion == patch.FromVersion && patchpatch.TargetVersion == patch.TargetVersion)
                                                            lSplitPatches.Add(patchpatch);
                                                    }
                                                    lSplitPatches = OrganizeSplitPatches(lSplitPatches);
                                                    applicablePatches.AddRange(lSplitPatches);
                                                }
                                                else
                                                {
                                                    applicablePatches.Add(patch);
                                                }

                                                // The chain advances to this patch's target version,
                                                // and the search ends as soon as it reaches the
                                                // requested target.
                                                currentPatchFromVersion = VersionUtilities.CreateFullVersion(patch.TargetVersion.ToString());
                                                if (currentPatchFromVersion == targetVersion)
                                                {
                                                    patchPathSuccessfullyBuild = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // This also covers the case where no patch started at
                                    // fromVersion at all.
                                    if (!patchPathSuccessfullyBuild)
                                    {
                                        throw new UserFriendlyException(
                                            ErrorTypeId.PatchPathNotFound,
                                            SR.UFExceptionPatchPathNotFound(fromVersion.ToString(), targetVersion.ToString()),
                                            new PatchServerException(SR.ExceptionPatchPathNotFound(fromVersion.ToString(), targetVersion.ToString())));
                                    }
                                    break;
                                case PatchTypes.Repair:
                                    // Only the first Repair patch that matches is taken. When from
                                    // and target are equal, the patch's target must equal that
                                    // version; otherwise fromVersion is compared with the patch's
                                    // TargetVersion.
                                    foreach (PatchType patch in currentProductPatches.Patch)
                                    {
                                        if (patch.Type.ToString() == PatchTypes.Repair.ToString())
                                        {
                                            Version patchTargetVersion;
                                            if (targetVersion == fromVersion)
                                            {
                                                patchTargetVersion = VersionUtilities.CreateFullVersion(patch.TargetVersion.ToString());
                                                if (targetVersion == patchTargetVersion)
                                                {
                                                    applicablePatches.Add(patch);
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                Version patchFromVersion = VersionUtilities.CreateFullVersion(patch.TargetVersion.ToString());
                                                if (fromVersion == patchFromVersion)
                                                {
                                                    applicablePatches.Add(patch);
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (applicablePatches.Count == 0)
                                    {
                                        throw new UserFriendlyException(
                                            ErrorTypeId.RepairPatchNotFound,
                                            SR.UFExceptionRepairPatchNotFound(targetVersion.ToString()),
                                            new PatchServerException(SR.ExceptionRepairPatchNotFound(targetVersion.ToString())));
                                    }
                                    break;
                                case PatchTypes.VersionAgnostic:
                                    // Takes the first VersionAgnostic patch whose target version
                                    // equals the requested target.
                                    foreach (PatchType patch in currentProductPatches.Patch)
                                    {
                                        if (patch.Type.ToString() == PatchTypes.VersionAgnostic.ToString())
                                        {
                                            Version patchTargetVersion = VersionUtilities.CreateFullVersion(patch.TargetVersion.ToString());
                                            if (targetVersion == patchTargetVersion)
                                            {
                                                applicablePatches.Add(patch);
                                                break;
                                            }
                                        }
                                    }

                                    if (applicablePatches.Count == 0)
                                    {
                                        throw new UserFriendlyException(
                                            ErrorTypeId.VersionAgnosticPatchNotFound,
                                            SR.UFExceptionVersionAgnosticPatchNotFound(targetVersion.ToString()),
                                            new PatchServerException(SR.ExceptionVersionAgnosticPatchNotFound(targetVersion.ToString())));
                                    }
                                    break;
                            }

                            // The patches are converted to a typed array in the order they were
                            // added, which for a chain is the order they must be applied.
                            operationState.ProgressPercent = 80;
                            return (PatchType[])applicablePatches.ToArray(typeof(PatchType));
                        }
                        else
                        {
                            // Raised when no manifest entry matches the product and sub-product
                            // names.
                            throw new UserFriendlyException(
                                ErrorTypeId.PatchListNotFound,
                                SR.UFExceptionPatchListNotFound(productID),
                                new PatchServerException(SR.ExceptionPatchListNotFound(productID)));
                        }
                    }
                    finally
                    {
                        EndOperation();
					}
				}
				else
				{
					throw new UserFriendlyException(
						ErrorTypeId.PatchServerAuthenticationError,
						SR.UFExceptionPatchServerAuthenticationError,
						new SecurityException(SR.ExceptionPatchServerAuthenticationError));
				}
			}
			finally
			{
				// Runs on both return and throw, closing the operation opened at the start of the
				// method.
				EndOperation();
			}
        }

        #endregion
    }
}
