/*
 * Updates and repairs one installed product from its patch server. Construction loads the product
 * settings and builds, in order, the paths configuration, a gated download manager and a
 * PatchApplier, then subscribes to events. The overridden Internal* methods do the work: resume
 * any interrupted patch, ask the server for the current version and the patch path, download the
 * patches into the product's patch directory, then apply them one by one. Each stage claims a
 * slice of progress between BeginOperation and EndOperation. Shared state is the settings, the
 * paths, the last fetched server version and the running download task, which is read and written
 * under lock(this). Applier events are raised again as this object's events.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Xml;
using TALNOVIO.Downloaders;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using TALNOVIO.PatchShared;
using TALNOVIO.Patcher;
using TALNOVIO.Patcher.Resources;
using TALNOVIO.Patcher.Data.Client;
using TALNOVIO.Patcher.PatchUtilities;

namespace TALNOVIO.Patcher
{
	public class Patcher : BasePatcher, IPatcher, IAsyncProgressUpdatingOperation, IProgressNotifier
	{
		/// <summary>
		/// Stays DateTime.MaxValue until InternalCheckForInterruptedPatches or
		/// InternalCheckForPatches stamps it with the local time of a check.
		/// </summary>
		private System.DateTime m_lastCheckForPatches = DateTime.MaxValue;
		public System.TimeSpan PatchesDeletedAfterTimeSpan
		{
			get
			{
				return this.m_patchesDeletedAfterTimespan;
			}
			set
			{
				this.m_patchesDeletedAfterTimespan = value;
			}
		}
		/// <summary>
		/// Seven days by default; DeleteOldPatches passes it to GetPatchesOlderThan as the age
		/// limit.
		/// </summary>
		private TimeSpan m_patchesDeletedAfterTimespan = TimeSpan.FromDays(7.0);

		public event MessageEventHandler Message;
		
		public event WarningEventHandler Warning;

		public event ErrorEventHandler Error;

		public event PatchNotesURIEventHandler PatchNotesURI;

		public event EnsureNotRunningEventHandler EnsureNotRunning;

		public PatcherProductID ProductID
		{
			get
			{
				return m_productID;
			}
		}

		public bool SupportsRepair
		{
			get
			{
				// False when the sub-product has no server settings at all, as well as when the
				// server settings turn repair off.
				return (m_subProductSettings.ServerSettings != null) && m_subProductSettings.ServerSettings.SupportsRepair;
			}
		}
		public DateTime LastCheckForPatches
		{
			get
			{
				return m_lastCheckForPatches;
			}
		}

		public Version LocalProductVersion
		{
			get
			{
				return m_subProductSettings.LocalVersion;
			}
		}

		/// <summary>
		/// Holds the full version last fetched by InternalGetCurrentVersion(connection); null until
		/// the first server query.
		/// </summary>
		public Version CachedCurrentProductVersion
		{
			get
			{
				return m_currentVersion;
			}
		}

		/// <summary>
		/// Needs server settings to be present; returns the manifest URI in the form it was
		/// written, not a normalized form.
		/// </summary>
		public string GetPatchListManifest
		{
			get
			{
				return m_subProductSettings.ServerSettings.PatchListManifestUri.OriginalString;
			}
		}

		public IDownloadManager DownloadManager
		{
			get
			{
				return m_downloadManager;
			}
		}

		/// <summary>
		/// Built on first read with a null controller and then shared by every Patcher;
		/// LoadProductSettings uses it to reach the server behind each instance's gated download
		/// controller.
		/// </summary>
		public static IDownloadManager UngatedDownloadManager
		{
			get
			{
				if (s_ungatedDownloadManager == null)
				{
					s_ungatedDownloadManager = new DownloadManager(null);
				}
				return s_ungatedDownloadManager;
			}
		}

		public static String DefaultPatcherConfigRootDirectory
		{
			get
			{
				return PatcherPathsConfiguration.DefaultPatcherConfigRootDirectory;
			}
			set
			{
				PatcherPathsConfiguration.DefaultPatcherConfigRootDirectory = value;
			}
		}
		public String ProductInstallDirectory
		{
			get
			{
				return m_pathsConfiguration.ProductInstallDirectory;
			}
		}
		/// <summary>
		/// The setter takes the same lock that InternalDownloadFiles holds while creating and
		/// clearing m_currentDownloadTask, so a change reaches a download that is already running.
		/// </summary>
		public DownloadPriority UpdateDownloadPriority
		{
			get
			{
				return m_updateDownloadPriority;
			}
			set
			{
				if (m_updateDownloadPriority != value)
				{
					lock (this)
					{
						m_updateDownloadPriority = value;
						// With no download running, the value takes effect on the next task
						// InternalDownloadFiles creates, unless that call passes a temporary
						// priority.
						if (m_currentDownloadTask != null)
						{
							m_currentDownloadTask.Priority = m_updateDownloadPriority;
						}
					}
				}
			}
		}
		
		#region Static Construction methods
		public static Patcher CreateFromSettings(
			SubProductSettings subProductSettings)
		{
			return CreateFromSettings(subProductSettings, null);
		}
		/// <summary>
		/// stateChain goes to BasePatcher; the one-argument overload passes null.
		/// </summary>
		public static Patcher CreateFromSettings(
			SubProductSettings subProductSettings,
			OperationStateChain stateChain)
		{
			return new Patcher(subProductSettings, stateChain);
		}
		public static Patcher CreateFromProductID(
			PatcherProductID productID)
		{
			return CreateFromProductID(productID, null);
		}
		public static Patcher CreateFromProductID(
			PatcherProductID productID,
			String productConfigFilename)
		{
			return CreateFromProductID(productID, productConfigFilename, null);
		}
		/// <summary>
		/// A null config filename or root directory is resolved to the defaults inside the
		/// constructor.
		/// </summary>
		public static Patcher CreateFromProductID(
			PatcherProductID productID,
			String productConfigFilename,
			String patcherConfigRootDirectory)
		{
			return new Patcher(productID, productConfigFilename, patcherConfigRootDirectory);
		}
		public static Patcher CreateFromPatchManifest(
			String manifestFilename)
		{
			return CreateFromPatchManifest(manifestFilename, null);
		}
		/// <summary>
		/// Only the product ID is taken from the manifest; settings still come from the product
		/// configuration file under the given or default root directory.
		/// </summary>
		public static Patcher CreateFromPatchManifest(
			String manifestFilename,
			String patcherConfigRootDirectory)
		{
			PatcherProductID productID = PatchHelper.ExtractProductNameFromManifest(manifestFilename);
			return CreateFromProductID(productID, null, patcherConfigRootDirectory);
		}
		public static Patcher CreateFromPatchManifestWithSettings(
			String manifestFilename,
			SubProductSettings productSettings)
		{
			PatcherProductID productID = PatchHelper.ExtractProductNameFromManifest(manifestFilename);
			// productSettings must not already carry a ProductID, because the manifest supplies
			// it; a new SubProductSettings is built from the argument with that ID set.
			if (productSettings.ProductID != null)
			{
				throw new System.ArgumentException("When creating a patcher from a manifest, passing in the product name or sub-product name is unnecessary.\n"
					+ "If you want to pass in product settings, and you already know the product or sub-product name, use CreateFromSettings instead.");
			}
			return CreateFromSettings(new SubProductSettings(productSettings) { ProductID = productID });
		}
		public static Patcher CreateFromSelfExtractingPatch(
			String patchFilename)
		{
			return CreateFromSelfExtractingPatch(patchFilename, null);
		}
		public static Patcher CreateFromSelfExtractingPatch(
			String patchFilename,
			String patcherConfigRootDirectory)
		{
			// Reads the product ID from the patch file, then loads settings the same way as
			// CreateFromProductID.
			PatcherProductID productID = PatchHelper.ExtractProductNameFromPatch(patchFilename);
			return CreateFromProductID(productID, null, patcherConfigRootDirectory);
		}
		public static Patcher CreateFromSelfExtractingPatchWithSettings(
			String patchFilename,
			SubProductSettings productSettings)
		{
			PatcherProductID productID = PatchHelper.ExtractProductNameFromPatch(patchFilename);
			// Same rule as for manifests: the product ID must come from the patch file, not from
			// productSettings.
			if (productSettings.ProductID != null)
			{
				throw new System.ArgumentException("When creating a patcher from a self-extracting patch, passing in the product name or sub-product name is unnecessary.\n"
					+ "If you want to pass in product settings, and you already know the product or sub-product name, use CreateFromSettings instead.");
			}
			return CreateFromSettings(new SubProductSettings(productSettings) { ProductID = productID });
		}

		#endregion

		/// <summary>
		/// Passes a null root so the three-argument constructor falls back to the default config
		/// root.
		/// </summary>
		private Patcher(PatcherProductID productID, String productConfigFilename)
			: this(productID, productConfigFilename, null)
		{
			m_progressOverride = false;
		}


		/// <summary>
		/// Example: with both optional arguments null, the root becomes
		/// DefaultPatcherConfigRootDirectory and the config filename is derived from that root and
		/// productID.
		/// </summary>
		private Patcher(
			PatcherProductID productID,
			String productConfigFilename,
			String patcherConfigRootDirectory) : base(null)
		{
			TALNOVIO.Utilities.ArgumentValidation.CheckForNullReference(productID, "productID");
			m_productID = productID;
			m_progressOverride = false;

			if (patcherConfigRootDirectory == null)
			{
				patcherConfigRootDirectory = PatcherPathsConfiguration.DefaultPatcherConfigRootDirectory;
			}
			if (productConfigFilename == null)
			{
				productConfigFilename = PatcherPathsConfiguration.GetProductConfigurationFilename(patcherConfigRootDirectory, productID);
			}

			// Has to run before StartListeningToPatchApplierEvents, because it is what creates
			// m_patchApplier.
			LoadProductSettings(productConfigFilename);
			StartListeningToSelfEvents();
			StartListeningToPatchApplierEvents();
		}

		/// <summary>
		/// The settings object must already name its product; m_progressOverride keeps its default
		/// of false here.
		/// </summary>
		private Patcher(
			SubProductSettings subProductSettings,
			OperationStateChain stateChain) : base(stateChain)
		{
			TALNOVIO.Utilities.ArgumentValidation.CheckForNullReference(subProductSettings.ProductID, "subProductSettings.ProductID");
			m_productID = subProductSettings.ProductID;
			LoadProductSettings(subProductSettings);
			StartListeningToSelfEvents();
			StartListeningToPatchApplierEvents();
		}

		/// <summary>
		/// Adds up FileLength over every patch on the path from the local version to the server's
		/// current version; for example, patches of 10 MB and 5 MB give 15 MB. When
		/// calculateRepairOnError is set, any failure is logged and the repair size is returned
		/// instead; that path downloads the repair patch.
		/// </summary>
		protected override long InternalGetTotalUpdateSizeInBytes(bool calculateRepairOnError)
		{
			OperationState state = BeginOperation();
			try
			{
				PatchServerConnection connection = PatchServerConnection.Create(m_subProductSettings.ServerSettings, DownloadManager, OperationStateChain);
				state.MapNextChildOperationProgress(0, 100);
				try
				{
					DownloadablePatchApplicationInfo[] patches = GetPatchPathToLatest(connection);

					long total = 0;
					foreach (DownloadablePatchApplicationInfo info in patches)
					{
						total += info.DownloadedPatchInfo.FileLength;
					}
					return total;
				}
				catch (Exception e)
				{
					if (calculateRepairOnError)
					{
						Logger.LogAndSwallowException("Error while calculating the update size.  Returning repair size instead.", e);
						// Remaps the full range so the fallback repair sizing reports its progress
						// over the same 0–100 span.
						state.MapNextChildOperationProgress(0, 100);
						return InternalGetTotalRepairSizeInBytes();
					}
					else
					{
						throw;
					}
				}
			}
			finally
			{
				EndOperation();
			}
		}

		/// <summary>
		/// Finds the repair patch (0–30% of progress), downloads it at Foreground priority
		/// (30–95%), then asks the applier for the repair size using that downloaded patch. If no
		/// repair patch is returned, EndOperation still runs before the InvalidOperationException
		/// at the end.
		/// </summary>
		protected override long InternalGetTotalRepairSizeInBytes()
		{
			OperationState state = BeginOperation();
			try
			{
				PatchServerConnection connection = PatchServerConnection.Create(m_subProductSettings.ServerSettings, DownloadManager, OperationStateChain);
				
				state.MapNextChildOperationProgress(0, 30);
				DownloadablePatchApplicationInfo patch = GetRepairPatchInfo(connection);
				if (patch != null)
				{
					DownloadablePatchApplicationInfo[] patches = new DownloadablePatchApplicationInfo[] { patch };

					state.MapNextChildOperationProgress(30, 95);
					// Foreground applies only to this download task; UpdateDownloadPriority itself
					// is left unchanged.
					InternalDownloadPatches(patches, DownloadPriority.Foreground);
					return m_patchApplier.GetTotalRepairSizeInBytes(patches[0]);
				}
			}
			finally
			{
				EndOperation();
			}

			// Reached only when GetRepairPatchInfo returned null.
			throw new InvalidOperationException("If no patches are found, an exception should have already been thrown.");
		}

		/// <summary>
		/// Cleans the product's own patch directory and also the shared directory for patches of
		/// products that are not installed.
		/// </summary>
		protected void DeleteOldPatches()
		{
			DeleteOldPatches(m_pathsConfiguration.ProductPatchesDownloadDirectory);
			DeleteOldPatches(PatcherPathsConfiguration.DefaultNotInstalledPatchesDownloadDirectory);
		}

		/// <summary>
		///     Deletes all patches in the directory directoryName that were last accessed or written to longer ago than
		///     PatchesDeletedAfterTimeSpan.
		/// </summary>
		/// <param name="directoryName"></param>
		protected void DeleteOldPatches(String directoryName)
		{
			// A null array means the scan failed and was logged, so nothing is deleted; each file
			// is deleted on its own, and a failure is logged without stopping the rest.
			FileInfo[] filesToDelete = GetPatchesOlderThan(directoryName, PatchesDeletedAfterTimeSpan);
			if (filesToDelete != null)
			{
				foreach (FileInfo file in filesToDelete)
				{
					try
					{
						FileUtilities.ForceDelete(file);
					}
					catch (Exception e)
					{
						Logging.Logger.LogAndSwallowException( "Error while trying to delete old patch: " + file.FullName, e);
					}
				}
			}
		}

		/// <summary>
		/// Looks only at *.NCPATCH files at the top level of directoryName. A missing directory
		/// gives an empty array; any exception is logged and gives null.
		/// </summary>
		protected FileInfo[] GetPatchesOlderThan(String directoryName, TimeSpan timespan)
		{
			try
			{
				List<FileInfo> filesToDelete = new List<FileInfo>();
				DateTime now = DateTime.Now;
				if (Directory.Exists(directoryName))
				{
					String[] patchFiles = Directory.GetFiles(directoryName, "*.NCPATCH", SearchOption.TopDirectoryOnly);

					foreach (String patchFilename in patchFiles)
					{
						FileInfo info = new FileInfo(patchFilename);
						TimeSpan writeTimespan = now - info.LastWriteTime;
						TimeSpan accessTimespan = now - info.LastAccessTime;
						// maxTimespan becomes the smaller of the two ages, which is the time since
						// the latest write or access. Example: written 10 days ago and read 2 days
						// ago gives 2 days, so with the 7-day default the file is kept.
						TimeSpan maxTimespan = writeTimespan;
						if (writeTimespan > accessTimespan)
						{
							maxTimespan = accessTimespan;
						}
						// ok to delete it!!
						if (maxTimespan > timespan)
						{
							filesToDelete.Add(info);
						}
					}
				}
				return filesToDelete.ToArray();
			}
			catch (Exception e)
			{
				Logging.Logger.LogAndSwallowException(string.Format("Error while finding patches older than {0} in {1}", timespan.ToString(),
					m_pathsConfiguration.ProductPatchesDownloadDirectory), e);
				return null;
			}
		}

		/// <summary>
		/// If the applier reports an interrupted patch, resuming it takes the first half of
		/// progress and the new patch the second half; otherwise the new patch gets the whole
		/// range. CleanupDirectories runs even when applying throws.
		/// </summary>
		protected override void InternalApplyPatch(PatchApplicationInfo patchInfo, IList<String> propertiesFiles, XmlPreprocess.PropertyBag otherProperties)
		{
			OperationState state = BeginOperation();
			try
			{
				if (m_patchApplier.CheckForInterruptedPatch() != null)
				{
					state.MapNextChildOperationProgress(0, 50);
					m_patchApplier.ResumeInterruptedPatches();
					state.MapNextChildOperationProgress(50, 100);
				}
				else
				{
					state.MapNextChildOperationProgress(0, 100);
				}
				m_patchApplier.ApplyPatch(patchInfo, propertiesFiles, otherProperties);
				state.StopMappingProgress();
			}
			finally
			{
				EndOperation();
				CleanupDirectories();
			}
		}

		/// <summary>
		/// Resumes any interrupted patch before applying the manifest; this method opens no
		/// operation of its own.
		/// </summary>
		protected override void InternalApplyManifest(ManifestApplicationInfo manifestInfo, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties)
		{
			try
			{
				m_patchApplier.ResumeInterruptedPatches();
				m_patchApplier.ApplyManifest(manifestInfo, propertiesFiles, otherProperties);
			}
			finally
			{
				CleanupDirectories();
			}
		}

		protected override InterruptedPatchResult InternalResumeInterruptedPatches()
		{
			BeginOperation();
			try
			{
				// Wrapped in an operation so that resuming reports progress; cancelling below is
				// passed straight to the applier.
				return m_patchApplier.ResumeInterruptedPatches();
			}
			finally
			{
				EndOperation();
			}
		}

		protected override InterruptedPatchResult InternalCancelInterruptedPatches()
		{
			return m_patchApplier.CancelInterruptedPatches();
		}

		/// <summary>
		/// Needs server settings; the connection uses this instance's gated download manager and
		/// state chain.
		/// </summary>
		protected override Version InternalGetCurrentVersion()
		{
			if (m_subProductSettings.ServerSettings == null)
			{
				throw new InvalidOperationException("There are no patch server settings for this sub-product.");
			}
			PatchServerConnection connection = PatchServerConnection.Create(m_subProductSettings.ServerSettings, DownloadManager, OperationStateChain);
			return InternalGetCurrentVersion(connection);
		}

		protected Version InternalGetCurrentVersion(PatchServerConnection patchServer)
		{

			// The cached value is also the fallback source version that GetRepairPatchInfo uses
			// when a repair path from the local version fails.
			m_currentVersion = VersionUtilities.CreateFullVersion(patchServer.GetCurrentVersion());
			return m_currentVersion;
		}

		protected override ManifestApplicationInfo[] InternalCheckForInterruptedPatches()
		{
			// Wraps the single interrupted manifest in a one-element array, or returns null; the
			// check time is stamped either way.
			ManifestApplicationInfo manifestInfo = m_patchApplier.CheckForInterruptedPatch();
			m_lastCheckForPatches = DateTime.Now;
			if (manifestInfo != null)
			{
				return new ManifestApplicationInfo[] { manifestInfo };
			}
			return null;
		}

		/// <summary>
		/// Reloads the local version first so the patch path starts from what is on disk now.
		/// Patches carrying a deadline are dropped unless every patch has one. Examples: of three
		/// patches where one has a deadline, two are returned; if both of two patches have
		/// deadlines, both are kept; an empty path stays empty.
		/// </summary>
		protected override CheckForPatchesResult InternalCheckForPatches()
		{
			ReloadProductSettingsLocalVersion();
			BeginOperation(TALNOVIO.Patcher.Resources.SR.OperationCheckingForUpdates);
			try
			{
				ManifestApplicationInfo[] manifestInfos = CheckForInterruptedPatches();
				m_lastCheckForPatches = DateTime.Now;

				PatchServerConnection connection = PatchServerConnection.Create(m_subProductSettings.ServerSettings, DownloadManager, OperationStateChain);
				DownloadablePatchApplicationInfo[] patches = GetPatchPathToLatest(connection);

				int numDeadlines = 0;
				foreach (DownloadablePatchApplicationInfo info in patches)
				{
					if (info.DownloadedPatchInfo.Deadline != null)
						numDeadlines++;
				}

				List<DownloadablePatchApplicationInfo> applyablePatches = new List<DownloadablePatchApplicationInfo>();

				if (numDeadlines != patches.Length)
				{
					foreach (DownloadablePatchApplicationInfo info in patches)
					{
						if (info.DownloadedPatchInfo.Deadline == null)
							applyablePatches.Add(info);
					}

					patches = applyablePatches.ToArray();
				}

				// Old patches are deleted only when there is nothing to resume and nothing to
				// apply; a failure while deleting is logged and does not change the result.
				if (ArrayUtilities.IsNullOrEmpty(manifestInfos) && ArrayUtilities.IsNullOrEmpty(patches))
				// we're at the end, try to delete some old patches!!
				{
					try
					{
						DeleteOldPatches();
					}
					catch (Exception e)
					{
						Logger.LogAndSwallowException( "There was an error while deleting old patches.", e);
					}
				}

				return new CheckForPatchesResult(patches, manifestInfos);
			}
			finally
			{
				EndOperation();
			}
		}

		/// <summary>
		/// A negative limit means no limit, and a successfully resumed patch counts toward it.
		/// Example: with a limit of 1 and a successful resume, the method returns 1 without asking
		/// the server for more. Errors while resuming, other than cancellation, become warnings and
		/// do not stop the update.
		/// </summary>
		protected override int InternalUpdateToLatest(int maxPatchesToApply, bool repairOnPatchError)
		{
			if (m_subProductSettings.ServerSettings == null)
			{
				throw new InvalidOperationException("There are no patch server settings for this sub-product.");
			}

			if (maxPatchesToApply < 0)
			{
				maxPatchesToApply = Int32.MaxValue;
			}

			int numPatchesApplied = 0;
			OperationState state;
			state = BeginOperation(TALNOVIO.Patcher.Resources.SR.OperationUpdatingToLatest);
			try
			{
				try
				{
					state.MapNextChildOperationProgress(0, 10);
					InterruptedPatchResult result = m_patchApplier.ResumeInterruptedPatches();
					if (result.Successful)
					{
						numPatchesApplied++;
						// Stops before the server check once a resumed patch already uses up the
						// allowed count.
						if (numPatchesApplied >= maxPatchesToApply)
						{
							return numPatchesApplied;
						}
					}
				}
				catch (System.OperationCanceledException)
				{
					throw;
				}
				catch (UserFriendlyException ufe)
				{
					Logger.LogAndSwallowException(
						"An error occurred while attempting to discover and resume an interrupted patch.  This is being ignored in hopes that future operations will rectify the situation.",
						ufe);
					OnWarning(WarningTypeId.PatchResumeUserFriendlyError, SR.WarningPatchResumeUserFriendlyError(ufe.Message));
				}
				catch (System.Exception e)
				{
					Logger.LogAndSwallowException(
						"An error occurred while attempting to discover and resume an interrupted patch.  This is being ignored in hopes that future operations will rectify the situation.",
						e);
					OnWarning(WarningTypeId.PatchResumeUnknownError, SR.WarningPatchResumeUnknownError);
				}

				try
				{
					CheckForPatchesResult result = InternalCheckForPatches();
					DownloadablePatchApplicationInfo[] patches = result.UnappliedPatches;

					if (patches != null)
					{
						int numPatchesToStillApply = maxPatchesToApply - numPatchesApplied;
						// Takes the first patches of the path up to the remaining allowance.
						// Example: limit 3, one patch resumed and five available gives two patches
						// to apply.
						DownloadablePatchApplicationInfo[] patchesToApply = new DownloadablePatchApplicationInfo[Math.Min(numPatchesToStillApply, patches.Length)];

						for (int i = 0; i < patchesToApply.Length; i++)
						{
							patchesToApply[i] = patches[i];
						}

						state.MapNextChildOperationProgress(10, 100);
						numPatchesApplied += DownloadAndApplyPatches(patchesToApply);
					}
				}
				catch (UserFriendlyException e)
				{
					// Only a UserFriendlyException from checking, downloading or applying can
					// start the repair; other exceptions propagate.
					if (repairOnPatchError)
					{
						Logger.LogAndSwallowException(
							"There was an error while trying to patch. Initiating a repair now to try and recover from it.", e);
						this.OnWarning(WarningTypeId.PatchApplicationProblemAttemptingRepair, SR.WarningPatchApplicationProblemAttemptingRepair(e.Message));
						InternalCancelInterruptedPatches();
						// Interrupted work is cancelled first so the repair starts clean. Passing
						// false stops InternalRepair from calling back into this method, and -1
						// gives the repair no patch limit.
						return numPatchesApplied + InternalRepair(-1, false);
					}
					else
					{
						throw;
					}
				}
				return numPatchesApplied;
			}
			finally
			{
				EndOperation();
				CleanupDirectories();
			}
		}

		/// <summary>
		/// Asks for a version-targeted path from the local version to the freshly fetched server
		/// version. Each entry's local file is the download directory plus the file-name part of
		/// its RelativePath. Only the final patch allows repair on corruption; intermediate patches
		/// fail the file operation instead.
		/// </summary>
		private DownloadablePatchApplicationInfo[] GetPatchPathToLatest(PatchServerConnection patchServer)
		{
			Version currentVersion = InternalGetCurrentVersion(patchServer);
			TALNOVIO.Patcher.Data.Client.PatchType[] patchTypes = patchServer.GetPatchPath(this.ProductID, m_subProductSettings.LocalVersion, currentVersion, PatchTypes.VersionTargeted);

			if (ArrayUtilities.IsNullOrEmpty(patchTypes))
			{
				// An empty or null path gives an empty array, so callers can loop over the result
				// without a null check.
				return new DownloadablePatchApplicationInfo[0];
			}

			DownloadablePatchApplicationInfo[] patches = new DownloadablePatchApplicationInfo[patchTypes.Length];

			for (int i = 0; i < patchTypes.Length; i++)
			{
				String localPatchFilename = Path.Combine(m_pathsConfiguration.ProductPatchesDownloadDirectory, Path.GetFileName(patchTypes[i].RelativePath));
				bool lastPatch = (i == (patchTypes.Length-1));
				DownloadablePatchApplicationInfo info;
				if (lastPatch)
				{
					info = new DownloadablePatchApplicationInfo(this.ProductID, patchTypes[i], localPatchFilename, CorruptionHandling.AttemptRepair);
				}
				else
				{
					info = new DownloadablePatchApplicationInfo(this.ProductID, patchTypes[i], localPatchFilename, CorruptionHandling.FailFileOperation);
				}
				patches[i] = info;
			}
			return patches;
		}

		private DownloadablePatchApplicationInfo GetRepairPatchInfo(PatchServerConnection patchServer)
		{
			// Refreshes m_currentVersion before it is used below as the fallback source version.
			this.InternalGetCurrentVersion(patchServer);
			TALNOVIO.Patcher.Data.Client.PatchType[] patchTypes = null;
			try
			{
				// Try to patch from the local to the latest version (that could be enabled with the user's account).
				patchTypes = patchServer.GetPatchPath(this.ProductID, this.m_subProductSettings.LocalVersion, null, PatchTypes.Repair);
			}
			catch
			{
				// If this fails, try to patch to the server's current version.
				patchTypes = patchServer.GetPatchPath(this.ProductID, this.m_currentVersion, null, PatchTypes.Repair);
			}
			// Only the first entry of the repair path is used; with no entries the caller receives
			// null.
			if (patchTypes != null && patchTypes.Length > 0)
			{
				String localRepairPatchFilename = Path.Combine(m_pathsConfiguration.ProductPatchesDownloadDirectory, Path.GetFileName(patchTypes[0].RelativePath));
				DownloadablePatchApplicationInfo info = new DownloadablePatchApplicationInfo(this.ProductID, patchTypes[0], localRepairPatchFilename, CorruptionHandling.AttemptRepair);
				return info;
			}
			return null;
		}

		/// <summary>
		/// Optionally updates first, using 0–25% of progress, then fetches the repair patch
		/// (25–30%) and downloads and applies it (30–100%). The limit bounds only the update phase.
		/// Example: with a limit of 2, an update that applies 2 patches returns 2 before any
		/// repair. Otherwise the repair patch adds one to the count.
		/// </summary>
		protected override int InternalRepair(int maxNumPatchesToApply, bool updateToLatestFirst)
		{
			if (maxNumPatchesToApply < 0)
			{
				maxNumPatchesToApply = Int32.MaxValue;
			}

			int numPatchesApplied = 0;

            OperationState state = BeginOperation(TALNOVIO.Patcher.Resources.SR.OperationRepairing);
			try
			{
				// Sometimes the accidental/intentional deletion of a single file or a chunk of them can prevent
				//   the normal patch logic from properly figuring out the patch path, and the player is stuck.
				//   To help those who are stuck get unstuck, we'll first try updating to the latest version, and
				//   if this is successful then we'll do a repair.
				if (updateToLatestFirst)
				{
					try
					{
						state.MapNextChildOperationProgress(0, 25);
						// repairOnPatchError is false so that a failing update cannot start a
						// nested repair from inside this repair.
						numPatchesApplied += this.InternalUpdateToLatest(maxNumPatchesToApply, false);
						if (numPatchesApplied >= maxNumPatchesToApply)
						{
							return numPatchesApplied;
						}
					}
					catch (System.OperationCanceledException)
					{
						throw;
					}
					catch (UserFriendlyException e)
					{
						Logger.LogAndSwallowException(
							"Swallowing this exception, as it happened during UpdateToLatest.  "
							+ "A repair is about to be attempted, so this is going to be ignored in "
							+ "hopes that the repair will fix it.", e);
						OnWarning(WarningTypeId.ProblemUpdatingBeforeRepair, SR.WarningProblemUpdatingBeforeRepair);
					}
					catch (System.Exception e)
					{
						Logger.LogAndSwallowException(
							"Swallowing this exception, as it happened during UpdateToLatest.  "
							+ "A repair is about to be attempted, so this is going to be ignored in "
							+ "hopes that the repair will fix it.", e);
						OnWarning(WarningTypeId.ProblemUpdatingBeforeRepair, SR.WarningProblemUpdatingBeforeRepair);
					}
					state.StopMappingProgress();
				}
                // Progress is set to 25% whether or not the update ran, and a pending cancel is
                // honoured before any network work for the repair.
                state.ProgressPercent = 25;
                CheckForCancel();

				PatchServerConnection connection = PatchServerConnection.Create(m_subProductSettings.ServerSettings, DownloadManager, OperationStateChain);

				state.MapNextChildOperationProgress(25, 30);
                DownloadablePatchApplicationInfo patch = GetRepairPatchInfo(connection);
                if (patch != null)
                {
					state.MapNextChildOperationProgress(30, 100);
					numPatchesApplied += DownloadAndApplyPatches(new DownloadablePatchApplicationInfo[] { patch });
                }
                else
                {
					throw new InvalidOperationException("If no patches are found, an exception should have already been thrown.");
				}
				return numPatchesApplied;
			}
			finally
			{
				EndOperation();
				CleanupDirectories();
			}
		}


		/// <summary>
		/// Downloads every patch (first half of progress), then applies them in array order (second
		/// half); returns patches.Length once both phases finish. m_progressOverride is raised for
		/// the duration of the two phases.
		/// </summary>
		private int DownloadAndApplyPatches(
			DownloadablePatchApplicationInfo[] patches)
		{
			if (m_subProductSettings.ServerSettings == null)
			{
				throw new InvalidOperationException("There are no patch server settings for this sub-product.");
			}

            OperationState state = BeginOperation(TALNOVIO.Patcher.Resources.SR.OperationDownloadingAndApplyingPatches(patches.Length));
			try
			{
				m_progressOverride = true;

				state.MapNextChildOperationProgress(0, 50);
				InternalDownloadPatches(patches);

				state.MapNextChildOperationProgress(50, 100);
				InternalApplyPatches(patches);

				m_progressOverride = false;

				return patches.Length;
			}
			finally
			{
				EndOperation();
			}
		}

		/// <summary>
		/// Builds one FileManifest per patch, in the same order, with the download URI resolved
		/// against PatchDownloadRootUri and the target set to the patch's local file.
		/// </summary>
		public FileManifest[] GetFileManifests(DownloadablePatchApplicationInfo[] patches)
		{
			List<FileManifest> manifests = new List<FileManifest>(patches.Length);

			for (int i = 0; i < patches.Length; i++)
			{
				DownloadablePatchApplicationInfo info = patches[i];

				System.Uri uri = m_subProductSettings.ServerSettings.PatchDownloadRootUri;
				System.Uri patchURI = new System.Uri(uri, info.DownloadedPatchInfo.RelativePath);

				// Figure out the patch deadline
				if (info.DownloadedPatchInfo.Deadline != null)
				{
					try
					{
						XmlDocument doc = new XmlDocument();
						XmlReaderSettings readerSettings = new XmlReaderSettings();
						// DTDs in the fetched manifest are ignored rather than processed.
						readerSettings.DtdProcessing = DtdProcessing.Ignore;
						using (XmlReader reader = XmlReader.Create(m_subProductSettings.ServerSettings.PatchListManifestUri.OriginalString, readerSettings))
						{
							doc.Load(reader);
						}
						XmlNodeList nl = doc.SelectNodes("NCPatchServerResponse//PatchListManifest//Patches//Patch");
						foreach (XmlNode xn in nl)
						{
							string fileHash = (string)xn.Attributes.GetNamedItem("FileHash").Value;
							if (fileHash == info.DownloadedPatchInfo.FileHash.ToString())
							{
								info.DownloadedPatchInfo.Deadline = (string)xn.Attributes.GetNamedItem("Deadline").Value;
								break;
							}
						}
					}
					catch
					{
						// Ignore this
					}
				}

				manifests.Add(new FileManifest(patchURI, new FileInfo(info.LocalPatchFilename), info.DownloadedPatchInfo.FileHash.ToString(), info.DownloadedPatchInfo.FileLength, info.DownloadedPatchInfo.Deadline));
			}
			return manifests.ToArray();
		}

		/// <summary>
		/// A null override means the task uses the current UpdateDownloadPriority.
		/// </summary>
		protected override void InternalDownloadPatches(DownloadablePatchApplicationInfo[] patches)
		{
			InternalDownloadPatches(patches, null);
		}

		protected void InternalDownloadPatches(DownloadablePatchApplicationInfo[] patches, DownloadPriority? temporaryPriorityOverride)
		{
            BeginOperation(TALNOVIO.Patcher.Resources.SR.OperationDownloadingPatches(patches.Length));
			try
			{
                // ensure the directory exists
				TALNOVIO.Utilities.DirectoryUtilities.GuaranteeDirectoryExists(
					m_pathsConfiguration.ProductPatchesDownloadDirectory);

				FileManifest[] manifests = GetFileManifests(patches);
				InternalDownloadFiles(manifests, temporaryPriorityOverride);
			}
			finally
			{
				EndOperation();
			}
		}

		protected override void InternalDownloadFiles(FileManifest[] files)
		{
			this.InternalDownloadFiles(files, null);
		}
		/// <summary>
		/// Creates the task under the lock that UpdateDownloadPriority uses, sets its priority from
		/// the override or from the current setting, and downloads. On a corruption error it
		/// retries once from scratch; a second corruption becomes a UserFriendlyException naming
		/// the file. The finally block clears the task under the lock so later priority changes do
		/// not touch a finished task.
		/// </summary>
		protected void InternalDownloadFiles(FileManifest[] files, DownloadPriority? temporaryPriorityOverride)
		{
			OperationState state = BeginOperation();
			try
			{

				lock (this)
				{
					m_currentDownloadTask = m_downloadManager.CreateTask(
						files,
						OperationStateChain,
						DownloadLifetime.Persistent,
						null,
						true);
					if (temporaryPriorityOverride != null)
					{
						m_currentDownloadTask.Priority = temporaryPriorityOverride.Value;
					}
					else
					{
						m_currentDownloadTask.Priority = this.UpdateDownloadPriority;
					}
				}

                state.MapNextChildOperationProgress(0, 100);
				try
				{
					m_currentDownloadTask.Download();
				}
				catch (DownloadFileCorruptionException)
				{
					// Remaps the full progress range so the retry reports from 0 again.
					state.MapNextChildOperationProgress(0, 100);
					try
					{
						// Turning resume off makes the retry fetch the data again instead of
						// continuing from the partial file.
						m_currentDownloadTask.SupportResume = false;
						m_currentDownloadTask.Download();
					}
					catch (DownloadFileCorruptionException dfce)
					{
						throw new UserFriendlyException(
							ErrorTypeId.DownloadFileCorruption,
							SR.UFExceptionDownloadFileCorruption(dfce.File.TargetFilename.FullName),
							new PatcherLibException(SR.ExceptionDownloadFileCorruption(dfce.File.TargetFilename.FullName)));
					}
				}
			}
			finally
			{
				EndOperation();
				lock (this)
				{
					m_currentDownloadTask = null;
				}
			}
		}

		/// <summary>
		/// The target version reported in the overall progress state is taken from the last patch,
		/// and only when that patch is a DownloadablePatchApplicationInfo.
		/// </summary>
		protected override void InternalApplyPatches(PatchApplicationInfo[] patches)
		{
			Version targetVersion = null;
			if (patches.Length > 0)
			{
				DownloadablePatchApplicationInfo info = patches[patches.Length - 1] as DownloadablePatchApplicationInfo;
				if (info != null)
				{
					targetVersion = VersionUtilities.CreateFullVersion(info.DownloadedPatchInfo.TargetVersion);
				}
			}

			PatcherOverallPatchOperationState state = new PatcherOverallPatchOperationState(OperationType.OverallPatchProgress, SR.OperationApplyingPatches(patches.Length), this, TailOperationProgress, null, patches.Length, targetVersion, patches);
			// The state returned by BeginOperation is the one to use for mapping, so it is cast
			// back and replaces the local state.
			state = (PatcherOverallPatchOperationState)BeginOperation(state);
			try
			{
				// Each patch receives an equal share of progress, truncated to whole percent.
				// Example: three patches give 33, so the ranges are 0–33, 33–66 and 66–99.
				int increment = (int)((1.0f / patches.Length) * 100.0f);
				int index = 0;

				foreach (PatchApplicationInfo patch in patches)
				{
					state.CurrentPatchIndex = index++;
					state.MapNextChildOperationProgress(state.ProgressPercent, index * increment);
					InternalApplyPatch(patch, null, null);
					state.StopMappingProgress();
				}
			}
			finally
			{
				EndOperation();
			}
		}

		private void ReloadProductSettingsLocalVersion()
		{
			m_subProductSettings.ReloadLocalVersion();
		}

		/// <summary>
		/// Records the filename, then converts load failures: a missing file becomes
		/// ProductConfigurationFileNotFound, cancellation and UserFriendlyException pass through
		/// unchanged, and anything else becomes ProductConfigurationLoadError.
		/// </summary>
		private void LoadProductSettings(string configFilename)
		{
			TALNOVIO.Utilities.ArgumentValidation.CheckForNullReference(configFilename, "configFilename");
			try
			{
				m_productConfigFilename = configFilename;
				SubProductSettings settings = new SubProductSettings(this.ProductID, configFilename);
				LoadProductSettings(settings);
			}
			catch (System.IO.FileNotFoundException fnfe)
			{
				throw new UserFriendlyException(
					ErrorTypeId.ProductConfigurationFileNotFound,
					SR.UFExceptionProductConfigurationFileNotFound(configFilename),
					new PatcherLibException(
						SR.ExceptionProductConfigurationFileNotFound(configFilename),
					fnfe));
			}
			catch (System.OperationCanceledException)
			{
				throw;
			}
			catch (UserFriendlyException)
			{
				throw;
			}
			catch (System.Exception e)
			{
				throw new UserFriendlyException(
					ErrorTypeId.ProductConfigurationLoadError,
					SR.UFExceptionProductConfigurationLoadError(configFilename),
					new PatcherLibException(
						SR.ExceptionProductConfigurationLoadError(configFilename),
					e));
			}
		}

		/// <summary>
		/// The server connection is built on the shared ungated manager with no state chain. It
		/// feeds a PatchServerDownloadController, which gates this product's download manager from
		/// DownloadManagerManager. The applier is built from the same settings, paths and manager.
		/// </summary>
		private void LoadProductSettings(
			SubProductSettings subProductSettings)
		{

			ArgumentValidation.CheckForNullReference(subProductSettings, "subProductSettings");
			m_subProductSettings = subProductSettings;
			m_pathsConfiguration = new PatcherPathsConfiguration(m_subProductSettings.InstallPath, m_subProductSettings.ProductID);

			PatchServerConnection serverConnection = PatchServerConnection.Create(m_subProductSettings.ServerSettings, Patcher.UngatedDownloadManager, null);
			DownloadController controller = new PatchServerDownloadController(serverConnection);
			m_downloadManager = DownloadManagerManager.Instance.CreateDownloadManager(controller);
			m_patchApplier = new PatchApplier(this, m_subProductSettings, m_pathsConfiguration, OperationStateChain, m_downloadManager);
		}

		/// <summary>
		/// Runs in the finally blocks of applying, updating and repairing, so the product's storage
		/// root is tidied even after a failure.
		/// </summary>
		private void CleanupDirectories()
		{
			DirectoryUtilities.TryDeleteRecursiveIfEmpty(m_pathsConfiguration.ProductStorageRootDirectory);
		}

		private void OnAsyncPatcherEvent(Delegate del, PatcherEventArgs eventArgs)
		{
			// The asynchronous path raises the event only when there are subscribers; the
			// synchronous path hands the delegate to FireSync as it is.
			if (del != null)
			{
				this.FireAsync(del, this, eventArgs);
			}
		}
		private void OnSyncPatcherEvent(Delegate del, PatcherEventArgs eventArgs)
		{
			this.FireSync(del, this, eventArgs);
		}
		private void OnMessage(String text)
		{
			PatcherMessageEventArgs args = new PatcherMessageEventArgs(text);
			OnSyncPatcherEvent(Message, args);
		}
		private void OnMessage(PatcherMessageEventArgs args)
		{
			OnSyncPatcherEvent(Message, args);
		}
		private void OnPatchNotesURI(System.Uri patchNotesURI)
		{
			OnPatchNotesURI(new PatcherPatchNotesURIEventArgs(patchNotesURI));
		}
		private void OnPatchNotesURI(PatcherPatchNotesURIEventArgs args)
		{
			OnSyncPatcherEvent(PatchNotesURI, args);
		}
		/// <summary>
		/// Each warning is written to the log before it is raised, so it is recorded even with no
		/// subscribers.
		/// </summary>
		private void OnWarning(WarningTypeId warningId, String text)
		{
			Logger.LogWarning(String.Format("Firing warning: ({0}) {1}", warningId.ToString(), text));
			PatcherWarningEventArgs args = new PatcherWarningEventArgs(warningId, text);
			OnSyncPatcherEvent(Warning, args);
		}
		private void OnWarning(PatcherWarningEventArgs args)
		{
			OnSyncPatcherEvent(Warning, args);
		}
		/// <summary>
		/// A UserFriendlyException is raised as an error event using its ErrorId and
		/// DetailedMessage.
		/// </summary>
		private void OnError(UserFriendlyException exception)
		{
			this.OnError(exception.ErrorId, exception.DetailedMessage);
		}
		private void OnError(ErrorTypeId errorId, String text)
		{
			this.OnError(new PatcherErrorEventArgs(errorId, text));
		}
		private void OnError(PatcherErrorEventArgs args)
		{
			Logger.LogError(String.Format("Firing error: ({0}) {1}", args.ErrorId.ToString(), args.Text));
			OnSyncPatcherEvent(Error, args);
		}
		private void OnEnsureNotRunning(PatcherEnsureNotRunningEventArgs args)
		{
			OnSyncPatcherEvent(EnsureNotRunning, args);
		}

		/// <summary>
		/// Subscribes to this object's own operation events for logging and for the version reload
		/// below.
		/// </summary>
		private void StartListeningToSelfEvents()
		{
			this.OperationBegin += new TALNOVIO.Utilities.ProgressEventHandler(self_OperationBegin);
			this.OperationEnd += new TALNOVIO.Utilities.ProgressEventHandler(self_OperationEnd);
		}

		/// <summary>
		/// Re-raises each applier event as this Patcher's event, so callers subscribe in one place.
		/// </summary>
		private void StartListeningToPatchApplierEvents()
		{
			m_patchApplier.Message += new MessageEventHandler(m_patchApplier_Message);
			m_patchApplier.Warning += new WarningEventHandler(m_patchApplier_Warning);
			m_patchApplier.Error += new ErrorEventHandler(m_patchApplier_Error);
			m_patchApplier.EnsureNotRunning += new EnsureNotRunningEventHandler(m_patchApplier_EnsureNotRunning);
			m_patchApplier.PatchNotesURI += new PatchNotesURIEventHandler(m_patchApplier_PatchNotesURI);
		}

		private void self_OperationBegin(object sender, TALNOVIO.Utilities.ProgressEventArgs args)
		{
			Logger.LogInformation("Patcher: BeginOp: " + args.ToString());
		}

		private void self_OperationEnd(object sender, TALNOVIO.Utilities.ProgressEventArgs args)
		{
			LogProgressEvent(args);
			Logger.LogInformation("Patcher: EndOp: " + args.ToString());
			// When a PatchProcess operation ends, the local version is reloaded so that
			// LocalProductVersion reflects the patch just applied.
			if (args.Progress.OperationType == OperationType.PatchProcess)
			{
				ReloadProductSettingsLocalVersion();
			}
		}

		private void LogProgressEvent(TALNOVIO.Utilities.ProgressEventArgs args)
		{
		}

		private void m_patchApplier_EnsureNotRunning(object sender, PatcherEnsureNotRunningEventArgs args)
		{
			OnEnsureNotRunning(args);
		}

		private void m_patchApplier_Message(object sender, PatcherMessageEventArgs args)
		{
			OnMessage(args);
		}

		private void m_patchApplier_Warning(object sender, PatcherWarningEventArgs args)
		{
			OnWarning(args);
		}

		private void m_patchApplier_Error(object sender, PatcherErrorEventArgs args)
		{
			OnError(args);
		}

		private void m_patchApplier_FileLocked(object sender, PatcherFileLockedEventArgs args)
		{
		}

		private void m_patchApplier_PatchNotesURI(object sender, PatcherPatchNotesURIEventArgs args)
		{
			OnPatchNotesURI(args);
		}

		#region Private Member Variables

		private PatcherProductID m_productID;

		private String m_productConfigFilename;

		/// <summary>
		/// Set to true by DownloadAndApplyPatches for the span of its download and apply phases.
		/// </summary>
		private bool m_progressOverride;

		private PatchApplier m_patchApplier;

		private PatcherPathsConfiguration m_pathsConfiguration;

		private SubProductSettings m_subProductSettings;

		/// <summary>
		/// Last server version fetched; it is both returned by CachedCurrentProductVersion and used
		/// as the fallback repair source.
		/// </summary>
		private Version m_currentVersion;

        private IDownloadManager m_downloadManager;

		private DownloadPriority m_updateDownloadPriority;

		/// <summary>
		/// Non-null only while InternalDownloadFiles runs; read and written under lock(this).
		/// </summary>
		private DownloadTask m_currentDownloadTask;

		private static IDownloadManager s_ungatedDownloadManager = null;
		#endregion

	} // class
} // namespace
