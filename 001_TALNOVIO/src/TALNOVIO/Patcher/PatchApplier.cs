/*
 * Applies product patches and manifests, keeping a progress file on disk so an interrupted
 * application can be resumed or discarded later. A patch is applied by reading its manifest out of
 * the patch file, checking its requirements, extracting every file into the patches directory and
 * then handing the extracted manifest to the manifest routine. Applying a manifest creates the
 * progress document, works out corruption handling, backup mode and optional rollback manifest
 * generation, then runs the manifest's steps one at a time, saving progress around each. The
 * fields m_patchManifest and m_patchProgress are shared by these methods, so loads and unloads
 * must stay paired. Step performer events are re-raised through this object's own events.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

using TALNOVIO.Logging;

using TALNOVIO.Utilities;
using TALNOVIO.Downloaders;
using ZalteTix;
using TALNOVIO.Patcher.PatchUtilities;
using TALNOVIO.Patcher.StepPerformers;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Runs through the base class's operation-state chain: each BeginOperation is matched by an
	/// EndOperation in a finally block so progress nesting stays balanced even when a step throws.
	/// </summary>
	internal class PatchApplier : AsyncProgressUpdatingOperation
	{
		public event MessageEventHandler            Message;
		public event WarningEventHandler            Warning;
		public event ErrorEventHandler              Error;
		public event PatchNotesURIEventHandler      PatchNotesURI;
		public event EnsureNotRunningEventHandler   EnsureNotRunning;
		public event FileLockedEventHandler         FileLocked;

		/// <summary>
		/// Source of the current and local product versions used for operation states and repair
		/// decisions.
		/// </summary>
		private Patcher			        m_parentPatcher;
        /// <summary>
        /// Progress document for the manifest being applied; null when none is loaded.
        /// LoadPatchProgress and CreatePatchProgress throw if it is already set, so every load or
        /// create must be followed by UnloadPatchProgress or DeletePatchProgress.
        /// </summary>
        private PatchProgressDocument   m_patchProgress;
        /// <summary>
        /// Non-null only when the manifest being applied asks for a rollback patch;
        /// PerformApplicationSteps adds a rollback step for each step it runs while this is set.
        /// </summary>
        private RollbackManifestBuilder m_rollbackManifestBuilder;
        /// <summary>
        /// Manifest currently being applied. InternalApplyManifest loads it, and InternalApplyPatch
        /// clears it once the patch's own manifest has been read, because the extracted copy is
        /// loaded again later.
        /// </summary>
        private PatchManifest           m_patchManifest;
        private PatcherPathsConfiguration   m_pathsConfiguration;
        private SubProductSettings          m_subProductSettings;

        private IDownloadManager        m_downloadManager;

        /// <summary>
        /// Read from the parent patcher's cached value; may be null, which GetRepairSettings treats
        /// as an unknown current version.
        /// </summary>
        protected System.Version CurrentProductVersion
        {
            get
            {
                return m_parentPatcher.CachedCurrentProductVersion;
            }
        }

        /// <summary>
        /// Used as the starting version shown for a patch application started by
        /// InternalApplyPatch.
        /// </summary>
        protected System.Version LocalProductVersion
        {
            get
            {
                return m_parentPatcher.LocalProductVersion;
            }
        }

        public SubProductSettings SubProductSettings            {           get {   return  m_subProductSettings;        }           set {   m_subProductSettings = value;        }        }

        public PatchManifest PatchManifest  { get { return  m_patchManifest; } }

        /// <summary>
        /// Reflects the choice made by the most recent manifest application: set when that manifest
        /// requested a rollback patch, null when it did not.
        /// </summary>
        public bool IsCreatingRollback      { get { return  (m_rollbackManifestBuilder != null); } }

        public PatchApplier(Patcher parentPatcher, SubProductSettings subProductSettings, PatcherPathsConfiguration pathsConfiguration, OperationStateChain stateChain, IDownloadManager downloadManager)
            : base(stateChain)
        {
            m_parentPatcher     = parentPatcher;
			m_pathsConfiguration	= pathsConfiguration;
            m_subProductSettings    = subProductSettings;
            m_downloadManager    = downloadManager;
        }

        #region Apply Manifest

		/// <summary>
		/// Signature shared by the asynchronous and synchronous entry points so both route to the
		/// three-argument InternalApplyManifest, which always runs as a fresh (non-resume)
		/// application.
		/// </summary>
		protected delegate void ApplyManifestDelegate(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties);
		public IAsyncResult BeginApplyManifest(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties)
		{
			// The base class's Start runs the delegate asynchronously with the remaining
			// arguments; pair it with EndApplyManifest to observe completion and rethrown
			// failures.
			return Start(new ApplyManifestDelegate(this.InternalApplyManifest),
                             manifestInfo, propertiesFiles, otherProperties);
		}

		public void EndApplyManifest(IAsyncResult result)
		{
			EndAsynchronousCall(result);
		}

		/// <summary>
		/// Convenience overload that ends whichever asynchronous call the base class is currently
		/// tracking.
		/// </summary>
		public void EndApplyManifest()
		{
			EndApplyManifest(this.CurrentlyExecutingAsyncResult);
		}

		public void ApplyManifest(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties)
		{
			// Runs the same work as BeginApplyManifest but blocks the caller until it finishes.
			StartSynchronous(new ApplyManifestDelegate(this.InternalApplyManifest),
                                 manifestInfo, propertiesFiles, otherProperties);
		}
        #endregion

        #region Apply Patch
        /// <summary>
        /// Same pattern as the manifest delegate, routed to InternalApplyPatch.
        /// </summary>
        protected delegate void ApplyPatchDelegate(PatchApplicationInfo patchInfo, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties);
        public IAsyncResult BeginApplyPatch(PatchApplicationInfo patchInfo, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties)
		{
			return Start(new ApplyPatchDelegate(this.InternalApplyPatch),
                             patchInfo, propertiesFiles, otherProperties);
		}

		public void EndApplyPatch(IAsyncResult result)
		{
			EndAsynchronousCall(result);
		}

		public void EndApplyPatch()
		{
			EndApplyPatch(this.CurrentlyExecutingAsyncResult);
		}

        public void ApplyPatch(PatchApplicationInfo patchInfo, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties)
		{
			StartSynchronous(new ApplyPatchDelegate(this.InternalApplyPatch),
                                patchInfo, propertiesFiles, otherProperties);
		}
        #endregion

		/// <summary>
		/// Reports an interrupted application without resuming it: if the progress file exists, its
		/// recorded manifest path is returned wrapped in a ManifestApplicationInfo; otherwise null.
		/// The progress file itself stays on disk.
		/// </summary>
		public ManifestApplicationInfo CheckForInterruptedPatch()
		{
			ManifestApplicationInfo info;

			if (LoadPatchProgress(m_pathsConfiguration.PatchProgressFilename))
			{
				string manifestPath;
				manifestPath = m_patchProgress.PatchProgressNode.ManifestPath.ToString();

				// Unloaded right away so a later Resume, Cancel or Apply call can load the
				// progress document again without LoadPatchProgress throwing.
				UnloadPatchProgress();

				info = new ManifestApplicationInfo(SubProductSettings.ProductID, manifestPath);
			}
			else
			{
				info = null;
			}

			return info;
		}

        #region Patch Application Helpers

        /// <summary>
        /// Builds the rollback name by appending "_Rollback", for example "Update42" becomes
        /// "Update42_Rollback". A name that already ends in the suffix is rejected, so a rollback
        /// of a rollback cannot be named.
        /// </summary>
        internal static string GetRollbackPatchName(string patch_name)
        {
            if (patch_name.EndsWith("_Rollback"))
            {
                throw new UserFriendlyException(ErrorTypeId.InvalidRollbackPatchNameSuffix, Resources.SR.ExceptionInvalidRollbackPatchNameSuffix(patch_name, "_Rollback"),
                        new ArgumentException(Resources.SR.ExceptionInvalidRollbackPatchNameSuffix(patch_name, "_Rollback")));
            }

            return patch_name + "_Rollback";
        }

        // this is just for the UI...
		public long GetTotalRepairSizeInBytes(PatchApplicationInfo patchInfo)
		{
			// Make sure that the file has been created before attempting to check its timestamp
            // We don't just call touch becaues we need to make sure that this is a valid correct patch file...
			FileUtilities.TryTouchFile(patchInfo.LocalPatchFilename);

			// The manifest is read out of the patch into a temporary file, which is removed when
			// the using block ends.
			PatchLoader loader = new PatchLoader(patchInfo.LocalPatchFilename, OperationStateChain);
			using (TemporaryFile tempFile = new TemporaryFile())
			{
				loader.RetrieveManifest(tempFile.Name);


				this.CheckForCancel();

				PatchManifest releasePatchManifest;
				// Loaded with no property files or extra properties, since only file lengths are
				// read here.
				releasePatchManifest = LoadPatchManifest(tempFile.Name, null, null);

				// The node should be there, so ignore result...
				if (releasePatchManifest.PatchNode.HasIsRepair() == true)
				{
					bool isRepair = releasePatchManifest.PatchNode.IsRepair.Value;
				}

				// Sums the Length of every unchanged and every added file in all file groups; for
				// example one group with an unchanged 100-byte file and an added 50-byte file
				// gives 150.
				long totalSizeInBytes = 0;

				foreach (PatchFileGroupType patchFileGroup in releasePatchManifest.PatchNode.MyPatchFileGroups)
				{
					foreach (FileUnchangedType fileInfo in patchFileGroup.MyFileUnchangeds)
						totalSizeInBytes += fileInfo.Length.Value;

					foreach (FileAddType fileInfo in patchFileGroup.MyFileAdds)
						totalSizeInBytes += fileInfo.Length.Value;
				}

				return totalSizeInBytes;
			}
		}

        #endregion


        /// <summary>
        /// Applies a whole patch file: reads and checks its manifest, extracts the patch into the
        /// product patches directory, applies the extracted manifest as a non-resume application,
        /// then deletes the extraction directory.
        /// </summary>
        private void InternalApplyPatch(PatchApplicationInfo patchInfo, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties)
		{
            // Make sure that we haven't left a patch_progress.xml laying around from the previous run

            if (LoadPatchProgress(m_pathsConfiguration.PatchProgressFilename) == true)
            {
                // A leftover progress file means an earlier application was interrupted; it must
                // be resumed or cancelled first so this run does not overwrite its state.
                UnloadPatchProgress();
                // THis is true; fail
                throw new InvalidOperationException("Before calling ApplyPatch, make sure that either ResumeInterruptedPatches or CancelInterruptedPatches have been called.\nThis makes sure that the PatchProgress file has been deleted.  It is not expected to exist unless a manifest application is being resumed.");
            }

			// Outer operation; its progress is mapped entirely onto the child patch-process
			// operation begun below.
			OperationState currentOperation = BeginOperation();

			try
			{
				// Make sure that the file has been created before attempting to check its timestamp
                // We don't just call touch becaues we need to make sure that this is a valid correct patch file...
				FileUtilities.TryTouchFile(patchInfo.LocalPatchFilename);

				PatchLoader loader = new PatchLoader(patchInfo.LocalPatchFilename, OperationStateChain);
				PatcherPatchProcessOperationState patchApplyOperation = null;
				using (TemporaryFile tempFile = new TemporaryFile())
				{
					// Only the manifest is pulled out at this stage so requirements can be checked
					// before any extraction work.
					loader.RetrieveManifest(tempFile.Name);


					// Gives the caller a chance to cancel between reading the manifest and
					// checking requirements.
					this.CheckForCancel();

					try
					{
						// Loaded with the caller's properties because CheckApplicationRequirements
						// reads the manifest through m_patchManifest.
						m_patchManifest = LoadPatchManifest(tempFile.Name, propertiesFiles, otherProperties);

						// Passing true forces the version comparison; m_patchProgress is still
						// null here, and the short-circuit in CheckApplicationRequirements keeps
						// it from being read.
						CheckApplicationRequirements(true);

						bool isRepair = false;
						if (m_patchManifest.PatchNode.HasIsRepair() == true)
						{
							isRepair = m_patchManifest.PatchNode.IsRepair.Value;
						}

						// Built while the manifest is loaded so its name, target version and
						// repair flag can be captured; the state is begun only after the manifest
						// field is cleared.
						patchApplyOperation = new PatcherPatchProcessOperationState(
                            OperationType.PatchProcess,
                            Resources.SR.OperationApplyingManifest(m_patchManifest.PatchNode.PatchName.Value),
                            this, TailOperationProgress, 
                            null,
							patchInfo.LocalPatchFilename,
                            m_patchManifest.PatchNode.PatchName.ToString(),
							LocalProductVersion, VersionUtilities.CreateFullVersion(m_patchManifest.PatchNode.TargetVersion.Value), isRepair, false);
					}
					finally
					{
						// Cleared because InternalApplyManifest loads the extracted manifest again
						// into this field.
						m_patchManifest = null;
					}
				}

                currentOperation.MapNextChildOperationProgress(0, 100);
                OperationState applyOperation = BeginOperation(patchApplyOperation);
				try
				{
					string originalExtractionDirectoryName = null;

					// Share of the patch-process progress given to extraction; the rest goes to
					// applying the manifest.
					int patchExtractionPercent = 15;
					DownloadablePatchApplicationInfo downloadablePatchInfo = patchInfo as DownloadablePatchApplicationInfo;
					if (downloadablePatchInfo != null && downloadablePatchInfo.DownloadedPatchInfo.FromVersion == "0.0.0.0")
					{
						// Then the manifest is the overal patch - we're not even touching the manifest right now...
						patchExtractionPercent = 90;
					}

					applyOperation.MapNextChildOperationProgress(0, patchExtractionPercent);
					// Extraction picks the subdirectory name and returns it through the out
					// parameter; the manifest is expected at PatchManifest.xml inside it.
					loader.ExtractAllFiles(m_pathsConfiguration.ProductPatchesDirectory, out originalExtractionDirectoryName);


					string originalExtractionPath = Path.Combine(m_pathsConfiguration.ProductPatchesDirectory, originalExtractionDirectoryName);
					string originalManifestPath = Path.Combine(originalExtractionPath, "PatchManifest.xml");


					// Now transition into a manifest application + ...
					// We want to call the manifest install routine (with its logic and such), not start another TerseOperation
					applyOperation.MapNextChildOperationProgress(patchExtractionPercent, 100);

					// The corruption handling chosen for the patch is carried into the manifest
					// application, where GetRepairSettings may still override it.
					ManifestApplicationInfo manifestInfo = new ManifestApplicationInfo(SubProductSettings.ProductID, originalManifestPath,
												patchInfo.TargetCorruptionHandling, patchInfo.PatchCorruptionHandling);
					manifestInfo.LocalManifestFilename = originalManifestPath;

					// Because the patch-process state begun above is the tail operation,
					// InternalApplyManifest does not begin another one and reports into this
					// mapped range.
					InternalApplyManifest(manifestInfo, propertiesFiles, otherProperties, false);

                    // Only reached on success; if the manifest application throws, the extracted
                    // files remain for a later resume, which deletes them itself once it succeeds.
                    DeletePatchExtractionDirectory(originalExtractionPath);

					currentOperation.StopMappingProgress();
				}
				finally
				{
					m_patchManifest = null;
					EndOperation();
				}
			}
			finally
			{
				EndOperation();
			}
		}

		/// <summary>
		/// Adapter matching ApplyManifestDelegate; public entry points always start a fresh
		/// application.
		/// </summary>
		private void InternalApplyManifest(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties)
		{
			InternalApplyManifest(manifestInfo, propertiesFiles, otherProperties, false);
		}

		/// <summary>
		/// Core application of a loaded manifest. With isResume false it creates a new progress
		/// file; with isResume true it expects ResumeInterruptedPatches to have loaded the existing
		/// one and continues from its recorded state.
		/// </summary>
		private void InternalApplyManifest(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties, bool isResume)
		{
			// Must come before CreatePatchProgress, which builds the progress document from
			// m_patchManifest.
			m_patchManifest = LoadPatchManifest(manifestInfo.LocalManifestFilename, propertiesFiles, otherProperties);
            
            if (isResume == false)
			{
				// Same guard as in InternalApplyPatch; a progress file here means an interrupted
				// application has not been resumed or cancelled.
				if (LoadPatchProgress(m_pathsConfiguration.PatchProgressFilename) == true)
				{
					UnloadPatchProgress();
					// THis is true; fail
					throw new InvalidOperationException("Before calling ApplyManifest, make sure that either ResumeInterruptedPatches or CancelInterruptedPatches have been called.\nThis makes sure that the PatchProgress file has been deleted.  It is not expected to exist unless a manifest application is being resumed.");
				}

				CreatePatchProgress(m_pathsConfiguration.PatchProgressFilename);
			}
			else
			{
				// We should've loaded this already
				if (m_patchProgress == null)
				{
					// Only ResumeInterruptedPatches passes isResume true, and it loads the
					// progress document before calling in.
					throw new InvalidOperationException("Expected for m_patchProgress to already be loaded if a manifest application is being resumed.");
				}
			}


			try
			{
				bool operationStarted = false;

				// When called from InternalApplyPatch the patch-process state already exists; a
				// new one is begun only for direct manifest applications and resumes, and
				// operationStarted records whether it must be ended below.
				if ((TailOperationProgress is PatcherPatchProcessOperationState) == false)
				{
					Version releaseVersion;
					if (isResume == true)
					{
						releaseVersion = new Version(0, 0, 0, 0);
					}
					else
					{
						releaseVersion = m_parentPatcher.CachedCurrentProductVersion;
					}

					OperationState updateOperation = BeginOperation(
                        new PatcherPatchProcessOperationState(
                            OperationType.PatchProcess,
                            Resources.SR.OperationResumingInterruptedPatch(m_patchManifest.PatchNode.PatchName.ToString()),
                            this, TailOperationProgress, 
                            null,
							m_patchManifest.Filename,
                            m_patchManifest.PatchNode.PatchName.ToString(),
							releaseVersion,
                            VersionUtilities.CreateFullVersion(m_patchManifest.PatchNode.TargetVersion.Value),
							(m_patchManifest.PatchNode.HasIsRepair() && m_patchManifest.PatchNode.IsRepair.Value),
							isResume));
					operationStarted = true;

					updateOperation.MapNextChildOperationProgress(0, 100);
				}

				try
				{
					OperationState applyOperation = BeginOperation();

					bool isRollback = false;

					try
					{
						// The PatchNotesURI event is raised only when the manifest has a
						// PatchNotes node; it carries null when the URL is missing, empty or
						// cannot be parsed as a Uri.
						if (m_patchManifest.PatchNode.PatchApplication.HasPatchNotes() == true)
						{
							string urlString = "";
							if (m_patchManifest.PatchNode.PatchApplication.PatchNotes.HasURL() == true)
							{
								urlString = m_patchManifest.PatchNode.PatchApplication.PatchNotes.URL.ToString();
							}
							if (urlString != "")
							{
								try
								{
									Uri patchNotesURI = new Uri(
											m_patchManifest.PatchNode.PatchApplication.PatchNotes.URL.ToString());
									OnPatchNotesURI(patchNotesURI);
								}
								catch (Exception e)
								{
									// A malformed patch notes URL is logged and reported as null
									// rather than stopping the application.
									Logger.LogAndSwallowException("Could not create patch notes uri - continuing on...", e);
									OnPatchNotesURI(null);
								}
							}
							else
							{
								OnPatchNotesURI(null);
							}
						}

						// A rollback manifest must carry the "_Rollback" suffix because
						// GetPatchBackupDirectory strips it to find the forward patch's backup
						// directory.
						isRollback = m_patchManifest.PatchNode.IsRollback.BoolValue();
						if (isRollback == true)
						{
							string patch_name = m_patchManifest.PatchNode.PatchName.ToString();
							if (patch_name.EndsWith("_Rollback") == false )
							{
                                throw new UserFriendlyException(ErrorTypeId.InvalidRollbackPatchNameSuffix, Resources.SR.UFExceptionInvalidRollbackPatchNameSuffix(patch_name, "_Rollback"),
                                    new ArgumentException(Resources.SR.ExceptionInvalidRollbackPatchNameSuffix(patch_name, "_Rollback")));

							}
						}

						// With false, version comparisons are only enforced while the progress
						// state is Starting, so a resume that has already changed files is not
						// rejected by a version that no longer matches.
						CheckApplicationRequirements(false);

						// Both flags count as false when the manifest omits them.
						bool generateRollbackPatch = (m_patchManifest.PatchNode.PatchApplication.HasGenerateRollbackPatch() && m_patchManifest.PatchNode.PatchApplication.GenerateRollbackPatch.Value);
						bool atomic = (m_patchManifest.PatchNode.PatchApplication.HasAtomic() && m_patchManifest.PatchNode.PatchApplication.Atomic.Value);


						CorruptionHandling targetCorruptionHandling = manifestInfo.TargetCorruptionHandling;
						CorruptionHandling patchCorruptionHandling = manifestInfo.PatchCorruptionHandling;

						FileRepairer fileRepairer = null;
						// May downgrade either handling to FailFileOperation and returns a
						// repairer only when repair is possible and requested.
						GetRepairSettings(ref targetCorruptionHandling, ref patchCorruptionHandling,
							out fileRepairer);

						// Requesting a rollback patch keeps backups for the rollback; otherwise an
						// atomic manifest keeps them only until the patch completes; otherwise no
						// backups are made.
						BackupCreationType backupCreationType;
						if (generateRollbackPatch == true)
						{
							backupCreationType = BackupCreationType.BackupsForRollback;
						}
						else
						{
							if (atomic == true)
							{
								backupCreationType = BackupCreationType.JustUntilPatchComplete;
							}
							else
							{
								backupCreationType = BackupCreationType.NoBackups;
							}
						}

						// Determine Backup Directory
						string backupDirectory = null;
                        // Computed even when no backups are made, since it is passed into the
                        // application settings and used for the rollback manifest path.
                        backupDirectory = GetPatchBackupDirectory(m_patchManifest);

						FileGroupApplicationSettings applicationSettings =
							new FileGroupApplicationSettings(m_patchManifest,
							targetCorruptionHandling, patchCorruptionHandling, backupCreationType, fileRepairer, atomic, backupDirectory);


						// The directory is only created when backups will be written into it.
						if (backupCreationType != BackupCreationType.NoBackups)
						{
							try
							{
								DirectoryUtilities.GuaranteeDirectoryExists(backupDirectory);
							}
							catch (Exception e)
							{
                                throw new UserFriendlyException(ErrorTypeId.CannotCreateBackupDirectory, Resources.SR.UFExceptionCannotCreateBackupDirectory(backupDirectory),
                                   new PatcherLibException(Resources.SR.ExceptionCannotCreateBackupDirectory(backupDirectory), e));
							}
						}

						// Create our RollbackManifest builder
						if ((generateRollbackPatch == true))
						{
							// The rollback manifest lives beside the backups it refers to.
							string rollback_manifest_path = Path.Combine(backupDirectory, "RollbackManifest.xml");

							try
							{
								m_rollbackManifestBuilder = new RollbackManifestBuilder(rollback_manifest_path, SubProductSettings.LocalVersion, m_patchManifest);
							}
							catch (Exception ce)
							{
								// Builder creation failed, so the backup directory is removed
								// before reporting; cancellation still propagates, while a failed
								// delete only produces a warning so the original failure is what
								// gets thrown.
								try
								{
									this.DeleteBackupDirectory();
                                }
                                catch (OperationCanceledException)
                                {
                                    throw;
								}
								catch (Exception te)
								{
									Logger.LogAndSwallowException("Backup directory delete unsuccessful.  Warning the user and swallowing the exception.", te);
									OnWarning(WarningTypeId.BackupDirectoryDeletionFailure, Resources.SR.WarningBackupDirectoryDeletionFailure(backupDirectory));
								}

                                // Wraps the builder's exception so the caller sees the rollback
                                // manifest failure, not the cleanup outcome.
                                throw new UserFriendlyException(ErrorTypeId.CannotCreateRollbackManifest, Resources.SR.UFExceptionCannotCreateRollbackManifest,
                                     new PatcherLibException(Resources.SR.ExceptionCannotCreateRollbackManifest, ce));
							}
						}
						else
						{
							m_rollbackManifestBuilder = null;
						}


						// Reserves the first percent for setup; steps are mapped into 1 to 99.
						applyOperation.ProgressPercent = 1;
                        // A resume whose saved state is already Finishing skips the steps, since
                        // they all completed before the interruption.
                        if ((m_patchProgress.CurrentState == PatchProgressDocument.ProgressState.Starting) ||
                            (m_patchProgress.CurrentState == PatchProgressDocument.ProgressState.ExecutingSteps))
						{
							applyOperation.MapNextChildOperationProgress(1, 99);

							PerformApplicationSteps(applicationSettings);
						}


                        ////////////////////////////////////////////////////
                        // THIS MUST COMPLETE AS FAST AS POSSIBLE !!!!
                        // This goes outside of the executing steps state so that it happens only once...

						m_patchProgress.SetCurrentState(PatchProgressDocument.ProgressState.Finishing);
						// Saving Finishing before cleanup means an interruption from here on
						// resumes straight to cleanup without rerunning any step.
						m_patchProgress.Save();

						// Backups are discarded after a rollback patch, and after an atomic patch
						// that did not ask for a rollback patch; when a rollback patch was
						// generated they are kept for it.
						if (isRollback == true || (generateRollbackPatch == false && atomic == true) )
						{
							try
							{
								this.DeleteBackupDirectory();
                            }
                            catch (OperationCanceledException)
                            {
                                throw;
                            }
                            catch (Exception e)
							{
								Logger.LogAndSwallowException("Backup directory unsuccessful.  Warning the user and swallowing the exception.", e);
								OnWarning(WarningTypeId.BackupDirectoryDeletionFailure, Resources.SR.WarningBackupDirectoryDeletionFailure(backupDirectory));
							}
						}


						// Removing the progress file marks the application as complete, so nothing
						// is found to resume next time.
						DeletePatchProgress();

					}
                    catch (OperationCanceledException)
                    {
						// On cancellation the progress file is kept for non-repair patches so the
						// application can be resumed; for repair patches it is deleted instead.
						OnWarning(WarningTypeId.PatchApplicationCancelled, Resources.SR.WarningPatchApplicationCancelled);

						if (m_patchManifest.PatchNode.IsRepair.Value == true)
						{
							try
							{
								DeletePatchProgress();
							}
							catch (Exception deleteException)
							{
								Logger.LogAndSwallowException(deleteException);
							}
						}


                        throw;
                    }
					catch (UserFriendlyException)
					{
                        // Other failures discard the progress file; a failure while deleting is
                        // logged so it does not hide the original exception, which is rethrown.
                        try
                        {
                            DeletePatchProgress();
                        }
                        catch (Exception deleteException)
                        {
                            Logger.LogAndSwallowException(deleteException);
                        }

						throw;
					}
					catch (Exception)
					{
						try
						{
							DeletePatchProgress();
						}
						catch (Exception deleteException)
						{
							Logger.LogAndSwallowException(deleteException);
						}
						throw;
					}
					finally
					{
						// Ends the apply operation begun above; the patch-process state is ended
						// separately and only if this call began it.
						EndOperation();
					}
				}
				finally
				{
					if (operationStarted == true)
					{
						EndOperation();
					}
				}
			}
			finally
			{
				// Always drops the in-memory progress document so the next load or create does not
				// throw, whether the file was deleted or kept.
				UnloadPatchProgress();
			}
		}

        /// <summary>
        /// Extraction cleanup is best effort: IO and access errors are logged and swallowed, other
        /// exceptions still propagate.
        /// </summary>
        private static void DeletePatchExtractionDirectory(string directory)
        {
            try
            {
                DirectoryUtilities.ForceDeleteDirectory(directory);
            }
            catch (IOException ioError)
            {
                Logger.LogAndSwallowException("There was an error deleting the patch extraction directory.", ioError);
            }
            catch (UnauthorizedAccessException authError)
            {
                Logger.LogAndSwallowException("There was an error deleting the patch extraction directory.", authError);
            }
        }

		/// <summary>
		/// Resumes with no property files or extra properties.
		/// </summary>
		public InterruptedPatchResult ResumeInterruptedPatches()
		{
			return ResumeInterruptedPatches(null, null);
		}

		/// <summary>
		/// Determines if there are any interrupted patches.  If so, this method will
		/// resume any interrupted patches.
		/// </summary>
		public InterruptedPatchResult ResumeInterruptedPatches(IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties)
		{
            // Short operation wrapping only the progress file check; it is ended before any resume
            // work begins.
            BeginOperation(Resources.SR.OperationCheckingForInterruptedPatch);
			bool patchProgressFound = false;

			bool resumedSuccessfully = false;
			string resumedPatchManifestFilename = null;
			try
			{
				try
				{
					patchProgressFound = LoadPatchProgress(m_pathsConfiguration.PatchProgressFilename);
				}
				finally
				{
					EndOperation();
				}

				if (patchProgressFound == true)
				{
					// The progress file records which manifest was being applied.
					resumedPatchManifestFilename = m_patchProgress.PatchProgressNode.ManifestPath.ToString();

					// If the recorded manifest no longer exists the resume cannot happen; a
					// warning is raised and the finally block still deletes the progress file.
					if(File.Exists(resumedPatchManifestFilename) == false)
					{
						OnWarning(WarningTypeId.InterruptedPatchNotFound, 
                            Resources.SR.WarningInterruptedPatchNotFound(
                                m_patchProgress.PatchProgressNode.PatchName.ToString(), resumedPatchManifestFilename));
						resumedSuccessfully = false;
					}
					else
					{
						ManifestApplicationInfo manifestInfo = new ManifestApplicationInfo(SubProductSettings.ProductID, resumedPatchManifestFilename);

                        // Read directly from the manifest file so the overall operation state can
                        // show the target version before the manifest is loaded.
                        Version targetVersion = PatchHelper.ExtractTargetVersionFromManifest(manifestInfo.LocalManifestFilename);
						PatcherOverallPatchOperationState updateOperationState = new PatcherOverallPatchOperationState(OperationType.OverallPatchProgress,
                                                Resources.SR.OperationApplyingPatches(1), this, TailOperationProgress, null, 1, targetVersion, null);
						// An overall state for a single patch is begun here because resuming does
						// not go through the caller's usual overall operation.
						updateOperationState = (PatcherOverallPatchOperationState)BeginOperation(updateOperationState);

						try
						{
							updateOperationState.MapNextChildOperationProgress(0, 100);
							// For resume
							this.InternalApplyManifest(manifestInfo, propertiesFiles, otherProperties, true);
							// Set only after InternalApplyManifest returns, so a thrown exception
							// reports the resume as unsuccessful.
							resumedSuccessfully = true;

							string progressDirectory = Path.GetDirectoryName(resumedPatchManifestFilename);
							// A non-null relative path means the manifest sat under the product
							// patches directory, so it came from a patch extraction, which is
							// deleted now that the resume has finished.
							string relativePath = PathUtilities.GetRelativePath(m_pathsConfiguration.ProductPatchesDirectory, progressDirectory);
							if (relativePath != null)
							{
								// The manifest said interrupted was in the product patches directory.
								// This means it's a temp directory and we should delete it.
								DeletePatchExtractionDirectory(progressDirectory);
							}

							updateOperationState.StopMappingProgress();
						}
						finally
						{
							EndOperation();
						}
					}
				}
			}
			catch (OperationCanceledException)
			{
				// Cancellation propagates to the caller; other failures below are turned into
				// warnings.
				throw;
			}
			catch (UserFriendlyException e)
			{
				// Then the original manifest filename was more or less corrupt...
				Logger.LogAndSwallowException("An error occurred while attempting to discover and resume an interrupted patch.  " +
										  "This is being ignored in hopes that future operations will rectify the situation.", e);
				// Every failure other than cancellation is logged and reported as a warning and
				// not rethrown, and the progress file is deleted so later runs start fresh.
				OnWarning(WarningTypeId.PatchResumeUserFriendlyError, Resources.SR.WarningPatchResumeUserFriendlyError(e.Message));
			}
			catch (Exception e)
			{
				// Then the original manifest filename was more or less corrupt...
				Logger.LogAndSwallowException("An error occurred while attempting to discover and resume an interrupted patch.  " +
										  "This is being ignored in hopes that future operations will rectify the situation.", e);
				OnWarning(WarningTypeId.PatchResumeUnknownError, Resources.SR.WarningPatchResumeUnknownError);
			}
			finally
			{
				// Always delete the progress file.
				DeletePatchProgress();
			}

			// The manifest filename is null when no progress file was found.
			return new InterruptedPatchResult(patchProgressFound, resumedSuccessfully, new string[] { resumedPatchManifestFilename });
		}

        // No global impact on anything - just some variables in this instance.
		public InterruptedPatchResult CancelInterruptedPatches()
		{
			// Discards any interrupted application. The manifest path is read before the progress
			// file is unloaded and deleted, and the result always reports success.
			bool patchProgressFound = LoadPatchProgress(m_pathsConfiguration.PatchProgressFilename);

			string interruptedPatch = null;
			if (patchProgressFound == true)
			{
				interruptedPatch = m_patchProgress.PatchProgressNode.ManifestPath.ToString();

				UnloadPatchProgress();
				DeletePatchProgress();
			}
			else
			{
				interruptedPatch = null;
			}

			return new InterruptedPatchResult(patchProgressFound, true, new string[] { interruptedPatch });
		}

		/// <summary>
		/// Returns false and leaves m_patchProgress null when the file is absent. Throws if a
		/// progress document is already loaded, which catches unpaired load and unload calls.
		/// </summary>
		private bool LoadPatchProgress(string filename)
		{
			if (m_patchProgress != null)
			{
                throw new InvalidOperationException(Resources.SR.ExceptionPatchProgressAlreadyLoaded);
			}

			if (File.Exists(filename) == true)
			{
				m_patchProgress = PatchProgressDocument.Open(filename);
				return true;
			}
			else
            {
				return false;
			}
		}

		/// <summary>
		/// Only drops the in-memory document; the file stays on disk for a later resume.
		/// </summary>
		private void UnloadPatchProgress()
		{
			m_patchProgress = null;
		}

		private bool CreatePatchProgress(string filename)
		{
			return CreatePatchProgress(filename, false);
		}

		/// <summary>
		/// Creates a fresh progress document from m_patchManifest, which must already be loaded.
		/// Returns false and loads nothing when the file exists and overwriteIfExists is false.
		/// </summary>
		private bool CreatePatchProgress(string filename, bool overwriteIfExists)
		{
			if (m_patchProgress != null)
			{
                throw new UserFriendlyException(ErrorTypeId.PatchProgressAlreadyLoaded, Resources.SR.UFExceptionPatchProgressAlreadyLoaded,
                    new InvalidOperationException(Resources.SR.ExceptionPatchProgressAlreadyLoaded));
			}

			// If they pass true as overwrite, we should be creating from
			//  scratch...
			if (File.Exists(filename) == true)
			{
				// Overwriting deletes the old file first so the new document starts from scratch.
				if (overwriteIfExists == true)
				{
					FileUtilities.ForceDelete(filename);
				}
				else
				{
					return false;
				}
			}

			m_patchProgress = PatchProgressDocument.Create(m_pathsConfiguration.PatchProgressFilename, m_patchManifest);

			return true;
		}

		/// <summary>
		/// Clears the in-memory document and removes the file; safe to call when neither exists.
		/// </summary>
		private void DeletePatchProgress()
		{
			if (m_patchProgress != null)
			{
				m_patchProgress = null;
			}

			if (File.Exists(m_pathsConfiguration.PatchProgressFilename) == true)
			{
				FileUtilities.ForceDelete(m_pathsConfiguration.PatchProgressFilename);
			}
		}

		/// <summary>
		/// Decides how corrupt target and patch files are handled and builds a FileRepairer when a
		/// repair is both possible and requested; otherwise fileRepairer stays null.
		/// </summary>
		private void GetRepairSettings(ref CorruptionHandling targetCorruptionHandling, ref CorruptionHandling patchCorruptionHandling,
				out FileRepairer fileRepairer)
		{
			fileRepairer = null;
            // Without server settings or a repair root URI nothing can be repaired, so both
            // handlings fall back to failing the file operation.
            if ((m_subProductSettings.ServerSettings == null) || (m_subProductSettings.ServerSettings.RepairServerRootUri == null))
            {
                // No repair ability, set to "can't repair" mode
                targetCorruptionHandling = CorruptionHandling.FailFileOperation;
                patchCorruptionHandling = CorruptionHandling.FailFileOperation;
                Logger.LogWarning("There are no appropriate repair settings for this sub-product, so repair is disabled.");
                return;
            }
			// A repair patch needs the current version to pick a repair source; when it is
			// unknown, repair is turned off with a warning.
			if ((m_patchManifest.PatchNode.IsRepair.Value == true) &&
				(CurrentProductVersion == null))
			{
				OnWarning(WarningTypeId.ApplyingRepairPatchWithoutKnowingCurrentVersion, Resources.SR.WarningAppyingRepairPatchWithoutKnowingCurrentVersion(m_patchManifest.TargetVersion.ToString()));
				targetCorruptionHandling = CorruptionHandling.FailFileOperation;
				patchCorruptionHandling = CorruptionHandling.FailFileOperation;
				return;
			}


			// If neither handling asks for repair, both are left as passed in and no repairer is
			// created.
			if ((targetCorruptionHandling == CorruptionHandling.AttemptRepair) ||
				(patchCorruptionHandling == CorruptionHandling.AttemptRepair))
			{
				// When the installed version already equals the manifest's target, files are
				// fetched from the repair root; otherwise from the live repair location derived
				// below.
				if (CurrentProductVersion == m_patchManifest.TargetVersion)
				{
					fileRepairer = FileRepairer.Create(SubProductSettings.ProductID, m_patchManifest.PatchNode.PatchName.ToString(), m_patchManifest.TargetVersion, SubProductSettings.ServerSettings.RepairServerRootUri, OperationStateChain, m_downloadManager);
				}
				else
				{
					string absolute_uri = SubProductSettings.ServerSettings.RepairServerRootUri.AbsoluteUri;
					// Replaces each "Repair" in the URI text, for example a root ending in
					// "/Repair/" becomes "/LiveRepair/".
					absolute_uri = absolute_uri.Replace("Repair", "LiveRepair");
					Uri liveRepairUri = new Uri(absolute_uri);
					fileRepairer = FileRepairer.Create(SubProductSettings.ProductID, m_patchManifest.PatchNode.PatchName.ToString(), m_patchManifest.TargetVersion, liveRepairUri, OperationStateChain, m_downloadManager);
				}
			}
		}

        /// <summary>
        /// Reads IsRepair from the manifest exposed by PatchManifest, so it must be called while
        /// m_patchManifest is set.
        /// </summary>
        private void CheckRepairRequirements()
        {
            if (this.PatchManifest.PatchNode.IsRepair.Value == true)
            {
                Version localVersion = this.CurrentProductVersion;
			}
		}

        /// <summary>
        /// Checks the manifest's application requirements, or its rollback requirements for a
        /// rollback patch. Each child element must be VersionCompare or EnsureNotRunning; any other
        /// element name throws. A manifest with no requirements node passes.
        /// </summary>
        private void CheckApplicationRequirements(bool forceVersionCheck)
        {
            CheckRepairRequirements();

            RequirementsType requirements = null;

            Version requirement_compare_reference = new Version();
            Version requirement_compare_other = new Version();

			if (m_patchManifest.PatchNode.IsRollback.BoolValue() == false)
			{
				if (m_patchManifest.PatchNode.PatchApplication.HasApplicationRequirements() == false)
				{
					return;
				}
				requirements = m_patchManifest.PatchNode.PatchApplication.ApplicationRequirements;
			}
			else
			{
				if (m_patchManifest.PatchNode.PatchApplication.HasRollbackRequirements() == false)
				{
					return;
				}
				requirements = m_patchManifest.PatchNode.PatchApplication.RollbackRequirements;
			}

			// Children are walked on the raw XML node so that text and comment nodes can be
			// skipped and each element dispatched by name.
			XmlNode rawRequirementsNode = requirements.getDOMNode();

			foreach (XmlNode rawRequirementNode in rawRequirementsNode.ChildNodes)
			{
				if (rawRequirementNode.NodeType == XmlNodeType.Element)
				{
					if (rawRequirementNode.LocalName == "VersionCompare")
					{
						VersionCompareType convertedRequirementsNode = new VersionCompareType(rawRequirementNode);

						requirement_compare_reference = VersionUtilities.CreateFullVersion(convertedRequirementsNode.ReferenceVersion.ToString());
						// Both versions are normalized through CreateFullVersion before comparing,
						// so differently written forms of the same version are compared as equal
						// values.
						requirement_compare_other = VersionUtilities.CreateFullVersion(convertedRequirementsNode.CurrentVersion.ToString());

						// Perform our official precondition checks now
                        if( ( forceVersionCheck || 
                                (m_patchProgress.CurrentState == PatchProgressDocument.ProgressState.Starting) ) && 
                            (requirement_compare_reference != requirement_compare_other) )
                        {	
                            // Mismatch is enforced when forced or when the progress state is
                            // Starting; because of short-circuiting, m_patchProgress is only read
                            // when forceVersionCheck is false.
                            throw new UserFriendlyException(ErrorTypeId.VersionMismatch, Resources.SR.UFExceptionVersionMismatch(requirement_compare_other.ToString(), requirement_compare_reference.ToString()),
                                new ApplcationRequirementsNotMetException(Resources.SR.ExceptionVersionMismatch(requirement_compare_other.ToString(), requirement_compare_reference.ToString())));
						}
					}
					else if (rawRequirementNode.LocalName == "EnsureNotRunning")
					{
						// Repeats until none of the listed mutexes are held by another process,
						// prompting the user each time any are.
						EnsureNotRunningType convertedRequirementsNode = new EnsureNotRunningType(rawRequirementNode);

						bool notRunning = false;
						do
						{
							// Figure out which are running and which aren't
							List<string> runningMutexList = new List<string>();
							// Each named mutex is opened in the Global namespace so it is visible
							// across sessions on the machine.
							foreach (MutexType raw_mutex in convertedRequirementsNode.MyMutexs)
							{
								// Attempt to establish the mutex
								using (Mutex mutex = new Mutex(false, "Global\\" + raw_mutex.MutexName.ToString()))
								{
									// A zero-timeout wait that fails means another process holds
									// the mutex, so its program is counted as running.
									bool isRunning = (mutex.WaitOne(0, false) == false);
									if (isRunning == true)
									{
										runningMutexList.Add(raw_mutex.FriendlyName.ToString());
									}
								}
							}

							if (runningMutexList.Count > 0)
							{
								// The manifest's own prompt replaces the default when present.
								string prompt = Resources.SR.DefaultApplicationShutdownPrompt;
								if (convertedRequirementsNode.HasPrompt() == true)
								{
									prompt = convertedRequirementsNode.Prompt.ToString();
								}

								// Prompt for our response
								PatcherEnsureNotRunningEventArgs arg = new PatcherEnsureNotRunningEventArgs(prompt, runningMutexList.ToArray());
								// Throws if nobody subscribes, since the loop cannot continue
								// without a response.
								OnEnsureNotRunning(arg);

								switch (arg.Response)
								{
									// Retry leaves notRunning false, so the mutexes are checked
									// again.
									case PatcherEnsureNotRunningEventArgs.Choice.Retry:
										notRunning = false;
										break;
									case PatcherEnsureNotRunningEventArgs.Choice.Cancel:
										// Marks the operation cancelled and checks for it at once;
										// if CheckForCancel returns, notRunning stays false and
										// the loop checks again.
										Cancel();
										CheckForCancel();
										break;
									case PatcherEnsureNotRunningEventArgs.Choice.None:
                                        // No response was set by the handler, which is treated as
                                        // an error.
                                        throw new UserFriendlyException(ErrorTypeId.EnsureNotRunningResponseNotFound, Resources.SR.UFExceptionEnsureNotRunningResponseNotFound,
                                              new InvalidOperationException(Resources.SR.ExceptionEnsureNotRunningResponseNotFound));
								}
							}
							else
							{
								notRunning = true;
							}

						} while ( notRunning == false );
					}
					else
					{
                        // Unknown requirement elements are rejected rather than ignored.
                        throw new UserFriendlyException(ErrorTypeId.UnknownApplicationRequirement, Resources.SR.UFExceptionUnknownApplicationRequirement(rawRequirementNode.LocalName),
                            new ArgumentException(Resources.SR.ExceptionUnknownApplicationRequirement(rawRequirementNode.LocalName)));
					}
				}
			}
		}

		/// <summary>
		/// Removes the backup directory for the current manifest, wrapped in its own operation for
		/// progress display.
		/// </summary>
		protected void DeleteBackupDirectory()
		{
            string directoryName = GetPatchBackupDirectory(m_patchManifest);

            BeginOperation(Resources.SR.OperationDeletingBackupDirectory(directoryName));
            try
            {
                if (Directory.Exists(directoryName))
                {
                    // Read-only attributes are cleared first because Directory.Delete refuses to
                    // remove read-only files during a recursive delete.
                    FileUtilities.ClearAttributesInDirectory(directoryName, "*.*", FileAttributes.ReadOnly, true);
                    Directory.Delete(directoryName, true);
                }
            }
            finally
            {
                EndOperation();
            }
		}

        /// <summary>
        /// The backup directory is named after the patch inside ProductBackupDirectory. For a
        /// rollback manifest named "Update42_Rollback" the suffix is stripped to "Update42", so the
        /// rollback reads the same backups its forward patch wrote.
        /// </summary>
        internal string GetPatchBackupDirectory(PatchManifest manifest)
        {
            if (manifest.PatchNode.IsRollback.BoolValue() == true)
            {
                // Within a rollback patch, the patch name carries the _Rollback suffix
                string patchName = m_patchManifest.PatchNode.PatchName.ToString();
                //	There is a check to make sure that this suffix is there before, so no cause for paranoia...
                patchName = patchName.Substring(0, patchName.Length - "_Rollback".Length);
                return Path.Combine(
                    m_pathsConfiguration.ProductBackupDirectory, patchName);
            }
            else
            {
                return Path.Combine(
                    m_pathsConfiguration.ProductBackupDirectory, manifest.PatchNode.PatchName.ToString());
            }
        }

		/// <summary>
		/// Runs the manifest's steps in order, skipping those the progress document lists as
		/// completed, so the same call serves both fresh applications and resumes.
		/// </summary>
		private void PerformApplicationSteps(FileGroupApplicationSettings applicationSettings)
		{
			PatchProgressDocument.ProgressState currentState;

			// After this, this should be definitive on where we are in a resume...
			currentState = m_patchProgress.CurrentState;

			// Starting moves to ExecutingSteps and is saved before any step runs; Finishing means
			// every step is done.
			switch (currentState)
			{
				case PatchProgressDocument.ProgressState.Starting:
					m_patchProgress.SetCurrentState(PatchProgressDocument.ProgressState.ExecutingSteps);
					m_patchProgress.Save();
					break;

				case PatchProgressDocument.ProgressState.Finishing:
					return;
			}


			// Only element children count as steps, so XML whitespace or comments do not shift
			// step indexes.
			List<XmlNode> patchManifestSteps = XmlUtilities.FilterNodesOfType(
					m_patchManifest.PatchNode.PatchApplication.Steps.getDOMNode().ChildNodes, XmlNodeType.Element);

			// Completed steps are matched to manifest steps by position: N completed entries mean
			// the first N manifest steps are done.
			List<XmlNode> progressCompletedSteps = XmlUtilities.FilterNodesOfType(
					m_patchProgress.PatchProgressNode.ExecutingSteps.Completed.getDOMNode().ChildNodes, XmlNodeType.Element);

			OperationState performApplicationStepsOperation = BeginOperation(
                    Resources.SR.OperationPerformingApplicationSteps(patchManifestSteps.Count));
			try
			{
				// More completed steps than the manifest has means the progress file belongs to a
				// different manifest.
				if (progressCompletedSteps.Count > patchManifestSteps.Count)
				{
                    throw new UserFriendlyException(ErrorTypeId.ProgressStateInvalidTooManySteps, Resources.SR.UFExceptionProgressStateInvalidTooManySteps,
                        new InvalidOperationException(Resources.SR.ExceptionProgressStateInvalidTooManySteps));
				}

				// Equal integer share per step, for example 3 steps give 33 percent each, so the
				// last percent or so is never reached by steps alone.
				int childFromStepPercent = (int)(((1.0f / patchManifestSteps.Count) * 100));

				int currentStepIndex = progressCompletedSteps.Count;
				if (currentStepIndex > 0)
				{
					// Drops the completed steps and advances progress by their share, for example
					// 2 of 3 done adds 66.
					patchManifestSteps.RemoveRange(0, currentStepIndex);
					performApplicationStepsOperation.ProgressPercent += (childFromStepPercent * currentStepIndex);
				}

				if (patchManifestSteps.Count > 0)
				{
					// The first remaining step is handled apart from the loop below because it may
					// be the one that was interrupted.
					XmlNode nodeForStep = patchManifestSteps[0];
					StepPerformer stepPerformer = StepPerformerFactory.Create(nodeForStep, applicationSettings, OperationStateChain);
					StartListeningToStepPerfomer(stepPerformer);

					// This section determines whether or not to generate the rollback step for the step that may have been interrupted.
					if (m_rollbackManifestBuilder != null)
					{
						// Works out whether a rollback step for this step was already written
						// before the interruption.
						bool generateStepRollbackNode = true;


						List<XmlNode> rollbackCompletedSteps = XmlUtilities.FilterNodesOfType(
								m_rollbackManifestBuilder.Steps.getDOMNode().ChildNodes, XmlNodeType.Element);

						// A step in progress means BeginExecutingStep was saved, which happens
						// only after its rollback step is generated, so at least one more rollback
						// step than completed steps must exist.
						if (m_patchProgress.StepInProgress != null)
						{
							// The rollback step for the step in progress was already generated,
							//  so the rollback steps must be one more than the completed steps.
							generateStepRollbackNode = false;


							if (rollbackCompletedSteps.Count < (progressCompletedSteps.Count + 1))
							{
                                throw new UserFriendlyException(ErrorTypeId.ProgressStateInvalidTooFewSteps, Resources.SR.UFExceptionProgressStateInvalidTooFewSteps,
                                    new PatchApplicationException(Resources.SR.ExceptionProgressStateInvalidTooFewSteps));
							}
						}
						else
						{
							// With no step in progress the rollback step may or may not have been
							// written; it is generated only when counts match, for example 2
							// completed and 2 rollback steps.
							generateStepRollbackNode = (rollbackCompletedSteps.Count == progressCompletedSteps.Count);

							if (rollbackCompletedSteps.Count < progressCompletedSteps.Count)
							{
                                throw new UserFriendlyException(ErrorTypeId.ProgressStateInvalidTooFewSteps, Resources.SR.UFExceptionProgressStateInvalidTooFewSteps,
                                    new PatchApplicationException(Resources.SR.ExceptionProgressStateInvalidTooFewSteps));
							}
						}

						// A failed rollback generation only warns; the step still runs.
						if ((generateStepRollbackNode == true) &&
							(m_rollbackManifestBuilder.GenerateStepRollback(stepPerformer) == false))
						{
							OnWarning(WarningTypeId.CouldNotGenerateRollbackStep, Resources.SR.WarningCouldNotGenerateRollbackStep);
						}
					}

					// Only recorded when not already recorded as in progress; a resumed
					// in-progress step keeps its existing entry.
					if (m_patchProgress.StepInProgress == null)
					{
						m_patchProgress.BeginExecutingStep(nodeForStep);
						m_patchProgress.Save();
					}

					// Maps the step's own progress into its share, starting from the current
					// percentage.
					performApplicationStepsOperation.MapNextChildOperationProgress(
								performApplicationStepsOperation.ProgressPercent, performApplicationStepsOperation.ProgressPercent + childFromStepPercent);
					stepPerformer.Perform();

					// Saved right after the step succeeds so a later interruption does not rerun
					// it.
					m_patchProgress.CompleteCurrentStep();
					m_patchProgress.Save();

					// Removed so the loop below runs only the steps after the first.
					patchManifestSteps.RemoveAt(0);
					StopListeningToStepPerfomer(stepPerformer);


					// Iterate through any remaining steps...
					foreach (XmlNode stepNode in patchManifestSteps)
					{
						// Each remaining step follows the same order: rollback step, then
						// in-progress record saved, then perform, then completion saved.
						stepPerformer = StepPerformerFactory.Create(stepNode, applicationSettings, OperationStateChain);

						StartListeningToStepPerfomer(stepPerformer);

						if ((m_rollbackManifestBuilder != null) &&
							(m_rollbackManifestBuilder.GenerateStepRollback(stepPerformer) == false))
						{
							OnWarning(WarningTypeId.CouldNotGenerateRollbackStep, Resources.SR.WarningCouldNotGenerateRollbackStep);
						}

						m_patchProgress.BeginExecutingStep(stepNode);
						m_patchProgress.Save();

						performApplicationStepsOperation.MapNextChildOperationProgress(
								performApplicationStepsOperation.ProgressPercent, performApplicationStepsOperation.ProgressPercent + childFromStepPercent);
						stepPerformer.Perform();

						m_patchProgress.CompleteCurrentStep();
						m_patchProgress.Save();

						StopListeningToStepPerfomer(stepPerformer);
					}
				}
			}
			finally
			{
				EndOperation();
			}
		}

		/// <summary>
		/// Re-raises the step performer's file-locked, message and warning events through this
		/// object.
		/// </summary>
		private void StartListeningToStepPerfomer(StepPerformer stepPerformer)
		{
			stepPerformer.FileLocked   += new FileLockedEventHandler(stepPerformer_FileLocked);
			stepPerformer.Message      += new MessageEventHandler(stepPerformer_Message);
			stepPerformer.Warning      += new WarningEventHandler(stepPerformer_Warning);
		}

		/// <summary>
		/// Removal works with new delegate instances because delegates compare equal by target and
		/// method.
		/// </summary>
		private void StopListeningToStepPerfomer(StepPerformer stepPerformer)
		{
			stepPerformer.FileLocked   -= new FileLockedEventHandler(stepPerformer_FileLocked);
			stepPerformer.Message      -= new MessageEventHandler(stepPerformer_Message);
			stepPerformer.Warning      -= new WarningEventHandler(stepPerformer_Warning);
		}

		/// <summary>
		/// Applies the sub-product settings and the given properties while loading.
		/// </summary>
		private PatchManifest LoadPatchManifest(string filename, IList<string> propertyFiles, XmlPreprocess.PropertyBag otherProperties)
		{
			return PatchManifest.Load(filename, m_subProductSettings, propertyFiles, otherProperties);
		}

			#region Event Arg Logic Helpers / Handlers

		/// <summary>
		/// Wraps plain text in event args and raises Message.
		/// </summary>
		protected void OnMessage(string text)
		{
			PatcherMessageEventArgs args = new PatcherMessageEventArgs(text);
			OnMessage(args);
		}

		protected void OnMessage(PatcherMessageEventArgs args)
		{
			if (Message != null)
			{
				Message(this, args);
			}
		}

		/// <summary>
		/// Unlike the other raisers, this one throws when there is no subscriber, because the
		/// running-program check needs a response.
		/// </summary>
		protected void OnEnsureNotRunning(PatcherEnsureNotRunningEventArgs args)
		{
			if (EnsureNotRunning != null)
			{
				EnsureNotRunning(this, args);
			}
			else
			{
                throw new UserFriendlyException(ErrorTypeId.NotSubscribedToEnsureNotRunningEvent, Resources.SR.UFExceptionNotSubscribedToEnsureNotRunningEvent,
                    new InvalidOperationException(Resources.SR.ExceptionNotSubscribedToEnsureNotRunningEvent));
			}
		}

		/// <summary>
		/// Raised with null when no usable URL is available.
		/// </summary>
		protected void OnPatchNotesURI(Uri patchNotesURI)
		{
			if (PatchNotesURI != null)
			{
				PatchNotesURI(this, new PatcherPatchNotesURIEventArgs(patchNotesURI));
			}
		}

		/// <summary>
		/// Does nothing when no one subscribes to Warning.
		/// </summary>
		internal void OnWarning(WarningTypeId warningId, string text)
		{
			PatcherWarningEventArgs args = new PatcherWarningEventArgs(warningId, text);
			if (Warning != null)
			{
				Warning(this, args);
			}
		}

		protected void OnWarning(PatcherWarningEventArgs args)
		{
			if (Warning != null)
			{
				Warning(this, args);
			}
		}

		internal void OnError(ErrorTypeId errorId, string text)
		{
			PatcherErrorEventArgs args = new PatcherErrorEventArgs(errorId, text);
			if (Error != null)
			{
				Error(this, args);
			}
		}

		/// <summary>
		/// Reports a UserFriendlyException through the Error event using its id and message.
		/// </summary>
		internal void OnError(UserFriendlyException exception)
		{
			OnError(exception.ErrorId, exception.Message);
		}

		internal void OnFileLocked(PatcherFileLockedEventArgs args)
		{
			if (FileLocked != null)
			{
				FileLocked(this, args);
			}
		}

		/// <summary>
		/// These three handlers forward step performer events unchanged, with this object as
		/// sender.
		/// </summary>
		private void stepPerformer_FileLocked(object sender, PatcherFileLockedEventArgs args)
		{
			OnFileLocked(args);
		}

		private void stepPerformer_Message(object sender, PatcherMessageEventArgs args)
		{
			OnMessage(args);
		}

		private void stepPerformer_Warning(object sender, PatcherWarningEventArgs args)
		{
			OnWarning(args);
		}
		#endregion
	}
}
