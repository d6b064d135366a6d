using System;
using System.Collections.Generic;
using TALNOVIO.Downloaders;
using TALNOVIO.Utilities;
using XmlPreprocess;

namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Patcher that combines the patchers of several sub products.
    /// </summary>
    public class CompositePatcher : BasePatcher, IPatcher
    {
        /// <summary>
        /// The list order matters: index 0 is the main product, whose patcher answers every
        /// cross-product property and carries every download.
        /// </summary>
        private List<IPatcher> m_patchers;
        /// <summary>
        /// Keys are patcher instances, so lookup by a patcher not created by this composite always
        /// yields null.
        /// </summary>
        private Dictionary<IPatcher, string> m_patchersToComponentNames;

        /// <summary>
        /// Gets the patchers contained.
        /// </summary>
        public IPatcher[] Patchers
        {
            get 
            {
                // A copy is returned, so callers cannot add, remove or reorder patchers.
                return m_patchers.ToArray();
            }
        }

        /// <summary>
        /// Gets the patcher for the MainProduct. This is cross-product information that we want to store as Patcher.
        /// </summary>
        protected IPatcher MainProductPatcher
        {
            // The constructor rejects empty settings, so index 0 always exists after construction.
            get 
            {
                // MainProduct is defined as the first patcher for the CompositePatcher
                return m_patchers[0]; 
            }
        }

        /// <summary>
        /// Gets the product id that the main Patcher is responsible for.
        /// </summary>
        public PatcherProductID ProductID
        {
            get { return MainProductPatcher.ProductID; }
        }

        /// <summary>
        /// True when any component supports repair, not only the main product.
        /// </summary>
        public bool SupportsRepair
        {
            get 
            {
                // If there are no patchers then we will not need to worry about this.
                if (m_patchers.Count == 0)
                {
                    // Unreachable after construction, since the constructor requires at least one
                    // patcher.
                    return true;
                }

                // Check to see if any of the patchers supports repair
                foreach (Patcher p in m_patchers)
                {
                    if (p.SupportsRepair)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public DateTime LastCheckForPatches
        {
            get { return MainProductPatcher.LastCheckForPatches; }
        }

        public Version LocalProductVersion
        {
            get { return MainProductPatcher.LocalProductVersion; }
        }

        public Version CachedCurrentProductVersion
        {
            get { return MainProductPatcher.CachedCurrentProductVersion; }
        }
        
        public string GetPatchListManifest
        {
            get { return MainProductPatcher.GetPatchListManifest; }
        }
        
        public string ProductInstallDirectory
        {
            get { return MainProductPatcher.ProductInstallDirectory; }
        }

        /// <summary>
        /// Reading returns only the main product's priority; setting pushes the value to every
        /// component, so the two agree after a set.
        /// </summary>
        public TALNOVIO.Downloaders.DownloadPriority UpdateDownloadPriority
        {
            get { return MainProductPatcher.UpdateDownloadPriority; }
            set 
            {
                // Casts each element to Patcher, so any other IPatcher implementation would throw
                // here.
                foreach (Patcher p in m_patchers)
                {
                    p.UpdateDownloadPriority = value;
                }
            }
        }

        public TALNOVIO.Downloaders.IDownloadManager DownloadManager
        {
            get { return MainProductPatcher.DownloadManager; }
        }

        
        /// <summary>
        /// productSettings[i] pairs with componentNames[i]; both arrays must be the same length and
        /// productSettings must not be empty.
        /// </summary>
        public CompositePatcher(SubProductSettings[] productSettings, string[] componentNames)
            : base(null)
        {
            // Verify parameters
            ArgumentValidation.CheckForNullReference(productSettings, "productSettings");
            if (productSettings.Length == 0)
            {
                throw new ArgumentException("productSettings must contain at least one element.", "productSettings");
            }
            // componentNames is not null-checked, so a null here throws NullReferenceException
            // rather than ArgumentException.
            if (productSettings.Length != componentNames.Length)
            {
                throw new ArgumentException("componentNames.Length must be equal to productSettings.Length", "componentNames");
            }

            // Initialize members
            m_patchers = new List<IPatcher>(productSettings.Length);
            m_patchersToComponentNames = new Dictionary<IPatcher, string>();
            for (int i=0; i<productSettings.Length; i++)
            {
                SubProductSettings thisSettings = productSettings[i];
                // Every child shares this composite's OperationStateChain, so child progress nests
                // under the composite's operations.
                IPatcher newPatcher = Patcher.CreateFromSettings(thisSettings, this.OperationStateChain);
                m_patchers.Add(newPatcher);
                // Duplicate names are allowed; the key is the patcher instance, not the name.
                m_patchersToComponentNames[newPatcher] = componentNames[i];
            }  
        }
               
        /// <summary>
        /// Gets the patcher corresponding to the given sub product id, or null of no matching patcher could be found
        /// </summary>
        public IPatcher GetPatcher(PatcherProductID productID)
        {
            // First match wins, so if two settings share a product id the later patcher is never
            // found by id.
            foreach (IPatcher p in m_patchers)
            {
                if (p.ProductID.Equals(productID))
                {
                    return p;
                }
            }

            // No patcher found
            return null;
        }
        
        /// <summary>
        /// Gets the component name for the given patcher, or null of the patcher is not contained in Patchers.
        /// </summary>
        public string GetComponentName(IPatcher patcher)
        {
            string name = null;
            m_patchersToComponentNames.TryGetValue(patcher, out name);
            return name;
        }

        /// <summary>
        /// Concatenates each component's results in patcher order; a child exception stops the
        /// whole check.
        /// </summary>
        protected override CheckForPatchesResult InternalCheckForPatches()
        {
            List<DownloadablePatchApplicationInfo> unionUnappliedPatches = new List<DownloadablePatchApplicationInfo>();
            List<ManifestApplicationInfo> unionInterruptedPatches = new List<ManifestApplicationInfo>();

            foreach (IPatcher thisPatcher in m_patchers)
            {
                // Use thisPatcher to check for patches
                CheckForPatchesResult thisResult = thisPatcher.CheckForPatches();

                // Add any of thisResult's unapplied patches to the union list
                if (!ArrayUtilities.IsNullOrEmpty(thisResult.UnappliedPatches))
                {
                    unionUnappliedPatches.AddRange(thisResult.UnappliedPatches);
                }

                // Add any of thisResult's interrupted patches to the union list
                if (!ArrayUtilities.IsNullOrEmpty(thisResult.InterruptedPatches))
                {
                    unionInterruptedPatches.AddRange(thisResult.InterruptedPatches);
                }
            }

            // Create an array to hold all of the UnappliedPatches. New is used (instead of clear) so CheckForPatchesResult will not keep a reference to the union mainted in this function
            DownloadablePatchApplicationInfo[] unapplied = null;

            // Create an array to hold all of the interrupted patches. New is used (instead of clear) so CheckForPatchesResult will not keep a reference to the union mainted in this function
            ManifestApplicationInfo[] interrupted = null;
 
            // Create the PatchApplicationInfo
            if (unionUnappliedPatches.Count > 0)
            {
               unapplied = unionUnappliedPatches.ToArray();
            }

            // Empty unions become null rather than empty arrays, matching how children's empty
            // results are treated on input.
            if (unionInterruptedPatches.Count > 0)
            {
               interrupted = unionInterruptedPatches.ToArray();
            }

                        // Return both patches to apply and ones interrupted
            return new CheckForPatchesResult(unapplied, interrupted);
        }

        /// <summary>
        /// Groups patches by product id, checks every id before asking any patcher, then
        /// concatenates the manifests in bucket order.
        /// </summary>
        public FileManifest[] GetFileManifests(DownloadablePatchApplicationInfo[] patches)
        {
            // Sort the patches by productID, since GetFileManifests is implemented in an individual patcher class. The dictionary indexes by product id and holds values of DownloadablePatchApplicationInfo referring to the associated patch.
            Dictionary<PatcherProductID, List<DownloadablePatchApplicationInfo>> bucketedPatches = new Dictionary<PatcherProductID, List<DownloadablePatchApplicationInfo>>();

            // Create the buckets
            foreach (DownloadablePatchApplicationInfo patchInfo in patches)
            {
                // Initialize the list for this patch info's product id if it is not already in the bucket hashtable.
                List<DownloadablePatchApplicationInfo> productPatches;
                if (!bucketedPatches.TryGetValue(patchInfo.ProductID, out productPatches))
                {
                    productPatches = new List<DownloadablePatchApplicationInfo>();
                    bucketedPatches[patchInfo.ProductID] = productPatches;
                }

                // Add to the bucket
                productPatches.Add(patchInfo);
            }

            // For each patcher, pass in each productID's associated PatchApplicationInfo[]
            foreach (PatcherProductID productID in bucketedPatches.Keys)
            {
                // Check for a matching Patcher. If none is found throw an exception
                IPatcher patcher = GetPatcher(productID);
                // Validation is done in a separate pass so no patcher is queried when any id is
                // unknown.
                if (patcher == null)
                {
                    throw new ArgumentException("Patches contains at least one patch for a product that is not recognized.", "patches");
                }
            }
            
            // Get all the file manifests from all the patchers
            List<FileManifest> totalManifests = new List<FileManifest>();
            foreach (KeyValuePair<PatcherProductID, List<DownloadablePatchApplicationInfo>> patchPair in bucketedPatches)
            {
                // Get the patcher that matches the kvp's key
                IPatcher patcher = GetPatcher(patchPair.Key);

                // Get the total manifest foreach of the patches that match thie particular patcher
                FileManifest[] manifests = patcher.GetFileManifests(patchPair.Value.ToArray());
                totalManifests.AddRange(manifests);
            }

            // If any of the manifests don't say they expire then only return those that DON'T expire
            bool foundExpiring = false;
            // Despite the name, foundExpiring is set when a manifest has no DeadLine.
            foreach (FileManifest m in totalManifests)
            {
                if (m.DeadLine == null)
                {
                    foundExpiring = true;
                    break;
                }
            }

            // When at least one manifest has a null DeadLine, all manifests with a DeadLine are
            // dropped. Example: three manifests, one without a DeadLine, yield one.
            if (foundExpiring)
            {
                List<FileManifest> newTotalManifests = new List<FileManifest>();
                foreach (FileManifest m in totalManifests)
                {
                    if (m.DeadLine == null)
                    {
                        newTotalManifests.Add(m);
                    }
                }
                totalManifests = newTotalManifests;
            }

            return totalManifests.ToArray();
        }

        /// <summary>
        /// Builds manifests for every component, then downloads them all through
        /// InternalDownloadFiles.
        /// </summary>
        protected override void InternalDownloadPatches(DownloadablePatchApplicationInfo[] patches)
        {
            OperationState operationState = BeginOperation();
            try
            {
                // Get all the file manifests for all the files
                FileManifest[] files = GetFileManifests(patches);

                // Mark the mapping so that the child download operation takes at the start
                operationState.MapNextChildOperationProgress(0, 100);

                // Complete the downloading using one of the patchers
                InternalDownloadFiles(files);
            }
            finally
            {
                EndOperation();
            }
        }

        /// <summary>
        /// All files, whatever their component, are downloaded through the main product's patcher.
        /// </summary>
        protected override void InternalDownloadFiles(FileManifest[] files)
        {
            OperationState operationState = BeginOperation();
            try
            {
                // Mark the mapping so that the child download operation takes it all
                operationState.MapNextChildOperationProgress(0, 100);

                // Complete the downloading using the MainProduct's Patcher since the downloader for the repair depends on the main composite patcher.
                this.MainProductPatcher.DownloadFiles(files);
            }
            finally
            {
                EndOperation();
            }
        }

        protected override void InternalApplyPatches(PatchApplicationInfo[] patches)
        {
            // The overall operation starts only once the first bucket is reached, so an empty
            // patches array begins and ends nothing.
            bool operationBegan = false;
            try
            {
                // Sort the patches by productID, since ApplyPatches is implemented in an individual patcher class
                Dictionary<PatcherProductID, List<PatchApplicationInfo>> bucketedPatches = new Dictionary<PatcherProductID,List<PatchApplicationInfo>>();

                // Create the buckets
                foreach (PatchApplicationInfo patchInfo in patches)
                {
                    // Initialize the list for this patch info's product id if it is not already in the bucket hashtable.
                    List<PatchApplicationInfo> productPatches;
                    if (!bucketedPatches.TryGetValue(patchInfo.ProductID, out productPatches))
                    {
                        productPatches = new List<PatchApplicationInfo>();
                        bucketedPatches[patchInfo.ProductID] = productPatches;
                    }

                    // Add to the bucket
                    productPatches.Add(patchInfo);
                }

                // For each patcher, pass in each productID's associated PatchApplicationInfo[]
                foreach (PatcherProductID productID in bucketedPatches.Keys)
                {
                    // Check for a matching Patcher. If none is found throw an exception
                    IPatcher patcher = GetPatcher(productID);
                    // Every product id is checked before anything is applied, so an unknown id
                    // leaves all components untouched.
                    if (patcher == null)
                    {
                        throw new ArgumentException("Patches contains at least one patch for a product that is not recognized.", "patches");
                    }
                }

                // Start a MultipleComponentPatchOperation that is created to track multiple component patches.
                MultipleComponentOverallPatchOperationState patchOpState = null;
                
                // Counts buckets processed and is used as the current component index.
                int totalProgress = 0;

                foreach (KeyValuePair<PatcherProductID, List<PatchApplicationInfo>> kvp in bucketedPatches)
                {
                    // Get the patcher associated with this set of patches
                    IPatcher thisPatcher = GetPatcher(kvp.Key);

                    // Get the target version for this group of patches. This is used for the operation progress. Since in patch lists all the target versions for a given product must be the same then it is fine just to check the patch at the last index.
                    Version targetVersion = new Version(0,0,0,0);
                    if (kvp.Value[kvp.Value.Count - 1] is DownloadablePatchApplicationInfo)
                    {
                        targetVersion = VersionUtilities.CreateFullVersion(((DownloadablePatchApplicationInfo)kvp.Value[kvp.Value.Count - 1]).DownloadedPatchInfo.TargetVersion);
                    }

                    // The first bucket creates and begins the overall state; later buckets only
                    // update the component fields on it.
                    if (patchOpState == null)
                    {
                        // Begin the overall operation
                        patchOpState = new MultipleComponentOverallPatchOperationState(OperationType.MultipleComponentsPatchProcess, Resources.SR.OperationApplyingPatches(patches.Length), this, this.TailOperationProgress, null, bucketedPatches.Values.Count, GetComponentName(thisPatcher), targetVersion);
                        this.BeginOperation(patchOpState);
                        operationBegan = true;
                    }
                    else
                    {
                        // Suspending notifications lets the name, version and index change
                        // together; the first bucket skips the suspend but still resumes below.
                        patchOpState.SuspendChangeNotifications();
                        patchOpState.CurrentComponentTargetVersion = targetVersion;
                        patchOpState.CurrentComponentName = GetComponentName(thisPatcher);
                    }

                    patchOpState.IndexCurrentComponent = totalProgress++;
                    patchOpState.ResumeChangeNotifications();

                    // Mark where the next child operation is going to take up space
                    patchOpState.MapNextChildOperationProgress(patchOpState.ProgressPercent, 100);

                    // Apply to the proper patcher
                    thisPatcher.ApplyPatches(kvp.Value.ToArray());
                }
            }
            finally
            {
                if (operationBegan)
                {
                    // Ended only if begun, since the begin happens inside the try.
                    EndOperation();
                }
            }
        }

        /// <summary>
        /// Routes one patch to the component that owns its product id; an unknown id becomes a
        /// UserFriendlyException.
        /// </summary>
        protected override void InternalApplyPatch(PatchApplicationInfo patchInfo, IList<string> propertiesFiles, PropertyBag otherProperties)
        {
            // Get a reference to the patcher that PatchApplicationInfo refers to
            IPatcher thisPatcher = GetPatcher(patchInfo.ProductID);
            if (thisPatcher == null)
            {
                throw new UserFriendlyException(ErrorTypeId.InvalidProductID, Resources.SR.UFExceptionInvalidProductID(patchInfo.ProductID), new ArgumentException("patchInfo.ProductID does not match any of the patchers found for this particular composite patcher.", "patchInfo.ProductID"));
            }

            // Call ApplyPatch using the patcher found
            thisPatcher.ApplyPatch(patchInfo, propertiesFiles, otherProperties);
        }

        /// <summary>
        /// Same routing as InternalApplyPatch, for a manifest.
        /// </summary>
        protected override void InternalApplyManifest(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, PropertyBag otherProperties)
        {
            // Get a reference to the patcher that PatchApplicationInfo refers to
            IPatcher thisPatcher = GetPatcher(manifestInfo.ProductID);
            if (thisPatcher == null)
            {
                throw new UserFriendlyException(ErrorTypeId.InvalidProductID, Resources.SR.UFExceptionInvalidProductID(manifestInfo.ProductID), new ArgumentException("manifestInfo.ProductID does not match any of the patchers found for this particular composite patcher.", "manifestInfo.ProductID"));
            }

            // Call ApplyPatch using the patcher found
            thisPatcher.ApplyManifest(manifestInfo, propertiesFiles, otherProperties);
        }

        protected override Version InternalGetCurrentVersion()
        {
            return this.MainProductPatcher.GetCurrentVersion();
        }

        /// <summary>
        /// Runs each component in list order and returns the total number of patches applied.
        /// </summary>
        protected override int InternalUpdateToLatest(int maxPatchesToApply, bool repairOnPatchError)
        {
            // The state is begun before the try, so a failure in BeginOperation skips
            // EndOperation.
            MultipleComponentsState mcpState = new MultipleComponentsState(OperationType.MultipleComponentsUpdateToLatest, Resources.SR.OperationUpdatingToLatest, this, this.TailOperationProgress, null, this.m_patchers.Count, this.GetComponentName(this.MainProductPatcher));
            BeginOperation(mcpState);
            
            int totalNumPatches = 0;

            try
            {
                // Update each of the component patchers
                int maxProgressForEachComponent = (int)((1f / (float)m_patchers.Count) * 100);

                for (int i=0; i<m_patchers.Count; i++)
                {
                    IPatcher p = m_patchers[i];
                    mcpState.SuspendChangeNotifications();
                    mcpState.IndexCurrentComponent = i;
                    mcpState.CurrentComponentName = this.GetComponentName(p);
                    mcpState.ResumeChangeNotifications();

                    // Each component's range starts where the previous one stopped.
                    mcpState.MapNextChildOperationProgress(mcpState.ProgressPercent, mcpState.ProgressPercent + maxProgressForEachComponent);
                    totalNumPatches += p.UpdateToLatest(maxPatchesToApply, repairOnPatchError);
                }

                return totalNumPatches;
            }
            finally
            {
                this.EndOperation();
            }
        }

        /// <summary>
        /// Resumes in every component. Any discovered interruption sets the flag; any failure
        /// clears success; filenames are concatenated.
        /// </summary>
        protected override InterruptedPatchResult InternalResumeInterruptedPatches()
        {
            this.BeginOperation();
            try
            {
                // This operation is very delicate because different true/false values are being
                // Held for the success flags.            
                List<string> remainingProperties = new List<string>();
                bool anyInterrupted = false;
                bool successful = true;
                
                for (int i=0; i<m_patchers.Count; i++)
                {
                    IPatcher p = m_patchers[i];
                    InterruptedPatchResult thisResult = p.ResumeInterruptedPatches();

                    if (thisResult.WasInterruptedPatchDiscovered)
                    {
                        anyInterrupted = true;
                    }
                    if (!ArrayUtilities.IsNullOrEmpty(thisResult.InterruptedPatchManifestFilenames))
                    {
                        remainingProperties.AddRange(thisResult.InterruptedPatchManifestFilenames);
                    }
                    if (!thisResult.Successful)
                    {
                        successful = false;
                    }
                }

                // No remaining filenames gives null, not an empty array.
                string[] filenames = null;
                if (remainingProperties.Count > 0)
                {
                    filenames = remainingProperties.ToArray();
                }

                return new InterruptedPatchResult(anyInterrupted, successful, filenames);
            }
            finally
            {
                this.EndOperation();
            }
        }
                
        /// <summary>
        /// Returns null, never an empty array, when no component has an interrupted patch.
        /// </summary>
        protected override ManifestApplicationInfo[] InternalCheckForInterruptedPatches()
        {
            this.BeginOperation();
            try
            {
                List<ManifestApplicationInfo> foundInfos = new List<ManifestApplicationInfo>();
                
                foreach (IPatcher p in m_patchers)
                {
                    ManifestApplicationInfo[] thisOne = p.CheckForInterruptedPatches();
                    if (!ArrayUtilities.IsNullOrEmpty(thisOne))
                    {
                        foundInfos.AddRange(thisOne);
                    }
                }
                
                if (foundInfos.Count == 0)
                {
                    return null;
                }

                return foundInfos.ToArray();
            }
            finally
            {
                this.EndOperation();
            }
        }

        /// <summary>
        /// Same aggregation as InternalResumeInterruptedPatches, for cancelling.
        /// </summary>
        protected override InterruptedPatchResult InternalCancelInterruptedPatches()
        {
            this.BeginOperation();
            try
            {
                // This operation is very delicate because different true/false values are being
                // Held for the success flags.            
                List<string> remainingProperties = new List<string>();
                bool anyInterrupted = false;
                bool successful = true;

                foreach (IPatcher p in m_patchers)
                {
                    InterruptedPatchResult thisResult = p.CancelInterruptedPatches();

                    if (thisResult.WasInterruptedPatchDiscovered)
                    {
                        anyInterrupted = true;
                    }
                    if (!ArrayUtilities.IsNullOrEmpty(thisResult.InterruptedPatchManifestFilenames))
                    {
                        remainingProperties.AddRange(thisResult.InterruptedPatchManifestFilenames);
                    }
                    if (!thisResult.Successful)
                    {
                        successful = false;
                    }
                }

                string[] filenames = null;
                if (remainingProperties.Count > 0)
                {
                    filenames = remainingProperties.ToArray();
                }
                
                return new InterruptedPatchResult(anyInterrupted, successful, filenames);
            }
            finally
            {
                this.EndOperation();
            }
        }
        
        /// <summary>
        /// Repairs each of the component patchers. Use GetTotalRepairSizeInBytes to gauge the progress of this function.
        /// </summary>
        /// <param name="updateToLatestFirst">true to update to the latest... will help the repair to run more smoothly</param>
        /// <returns>number of patches downloaded</returns>
        protected override int InternalRepair(int maxNumPatchesToApply, bool updateToLatestFirst)
        {
            // The same description as update-to-latest is shown for repair.
            MultipleComponentsState mcpState = new MultipleComponentsState(OperationType.MultipleComponentsRepair, Resources.SR.OperationUpdatingToLatest, this, this.TailOperationProgress, null, this.m_patchers.Count, this.GetComponentName(this.MainProductPatcher));
            BeginOperation(mcpState);

            int totalNumPatches = 0;
            
            try
            {
                // Update each of the component patchers
                int maxProgressForEachComponent = (int)((1f / (float)m_patchers.Count) * 100);

                for (int i=0; i<m_patchers.Count; i++)
                {
                    IPatcher p = m_patchers[i];
                    mcpState.SuspendChangeNotifications();
                    mcpState.IndexCurrentComponent = i;
                    mcpState.CurrentComponentName = this.GetComponentName(p);
                    mcpState.ResumeChangeNotifications();

                    mcpState.MapNextChildOperationProgress(mcpState.ProgressPercent, mcpState.ProgressPercent + maxProgressForEachComponent);
                    totalNumPatches += p.Repair(maxNumPatchesToApply, updateToLatestFirst);
                }

                return totalNumPatches;
            }
            finally
            {
                this.EndOperation();
            }
        }

        /// <summary>
        /// Sums component sizes in list order; each gets an equal integer share of the progress.
        /// </summary>
        protected override long InternalGetTotalUpdateSizeInBytes(bool repairOnError)
        {
            OperationState state = this.BeginOperation();
            try
            {
                int maxProgressForEachComponent = (int)((1f / (float)m_patchers.Count) * 100);

                long totalSize = 0;
                foreach (IPatcher p in m_patchers)
                {
                    state.MapNextChildOperationProgress(state.ProgressPercent, state.ProgressPercent + maxProgressForEachComponent);
                    totalSize += p.GetTotalUpdateSizeInBytes(repairOnError);
                }
                return totalSize;
            }
            finally
            {
                this.EndOperation();
            }
        }

        /// <summary>
        /// Sums component repair sizes in list order, with the same progress split as the update
        /// size.
        /// </summary>
        protected override long InternalGetTotalRepairSizeInBytes()
        {
            OperationState state = this.BeginOperation();
            try
            {
                int maxProgressForEachComponent = (int)((1f / (float)m_patchers.Count) * 100);
                long totalSize = 0;
                foreach (IPatcher p in m_patchers)
                {
                    state.MapNextChildOperationProgress(state.ProgressPercent, state.ProgressPercent + maxProgressForEachComponent);
                    totalSize += p.GetTotalRepairSizeInBytes();
                }
                return totalSize;
            }
            finally
            {
                this.EndOperation();
            }
        }
    }
}
