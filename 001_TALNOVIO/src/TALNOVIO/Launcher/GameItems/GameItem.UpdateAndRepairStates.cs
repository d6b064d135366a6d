/*
 * Implements the patching part of a game item's state machine: applying, checking for, cancelling
 * and repairing patches, a short launch delay, and two error states. The patcher-driven states
 * cache the parent's patcher in Enter, point the parent's MirroredProgressNotifier at it and
 * subscribe to its events. When the patcher raises Completed, the state unsubscribes, picks the
 * next state from the Cancelled and Error flags and hands it to ParentGame.SetCurrentState,
 * passing itself as the state being left. A null patch list means interrupted patches are resumed
 * rather than new ones applied. Most Request and Force methods return CommandObsolete first if the
 * state is already obsolete.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

using TALNOVIO.Logging;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Utilities;
using TALNOVIO.Patcher;
using TALNOVIO.Patcher.PatchUtilities;
using TALNOVIO.Launcher.GameItems;

namespace TALNOVIO.Launcher.GameItems
{
	/// <summary>
	/// A GameItem is a LauncherItem that consists of information
	/// about a single game, it's current status, and action.
	/// </summary>
	public partial class GameItem : LauncherItemBase,
                            IPatchable
	{
		#region ApplyingUpdatesState Class Definition

		/// <summary>
		/// Game is patching
		/// </summary>
		public class ApplyingUpdatesState : LaunchableState
		{
			/// <summary>
			/// 
			/// </summary>
			/// <param name="parent">Game that is patching</param>
			public ApplyingUpdatesState( GameItem parent )
                : base( parent )
			{
			}

            /// <summary>
            /// Builds a one-element patch list from a single patch file, using the product ID read
            /// from the file by PatchHelper, so Enter applies just that file.
            /// </summary>
            public ApplyingUpdatesState(GameItem parent, string patchFilename)
                : base(parent)
            {
                PatcherProductID productID = PatchHelper.ExtractProductNameFromPatch(patchFilename);
                PatchApplicationInfo info = new PatchApplicationInfo(productID, patchFilename);
                m_patchesToApply = new PatchApplicationInfo[] { info };
            }

            /// <summary>
            /// Patches handed to the patcher in Enter; null only when the parent-only constructor
            /// was used, and Enter then resumes interrupted patches instead.
            /// </summary>
            private PatchApplicationInfo[] m_patchesToApply = null;

            /// <summary>
            /// Cached in Enter, so subscribing, unsubscribing and cancelling all use the same
            /// patcher instance.
            /// </summary>
            private IPatcher m_patcher = null;

            /// <summary>
            /// 
            /// </summary>
            public override ResourceLoad CPULoad
            {
                // High because patching runs on this machine's CPU for the whole life of this
                // state.
                get { return ResourceLoad.High; }
            }

            /// <summary>
            /// Keeps only patches newer than what is installed, comparing each patch's target
            /// version with the version of its own sub-product.
            /// </summary>
            public ApplyingUpdatesState(GameItem parent, PatchApplicationInfo[] patchesToApply)
                : base(parent)
            {
                // May end up empty, and an empty array is still non-null, so Enter calls
                // BeginApplyPatches with it rather than resuming.
                List<PatchApplicationInfo> pinfoList = new List<PatchApplicationInfo>();


                // Each patch is judged on its own, and a failure on one does not stop the others
                // from being checked.
                foreach (PatchApplicationInfo pInfo in patchesToApply)
                {
                    try
                    {
                        // The cast throws for any entry that is not a
                        // DownloadablePatchApplicationInfo, and the Version constructor throws on
                        // a malformed string; both land in the catch below, which keeps the patch.
                        Version version = new Version(((DownloadablePatchApplicationInfo)pInfo).DownloadedPatchInfo.TargetVersion);

                        // A patch for the game's own sub-product is compared with the game's
                        // LocalVersion; any other sub-product is looked up among the patchable
                        // components.
                        if (pInfo.ProductID.SubProductName == ParentGame.m_patcher.ProductID.SubProductName)
                        {
                            // For example a target of 2.1 against a local 2.0 keeps the patch,
                            // while 2.0 against 2.0 drops it.
                            if (version > ParentGame.LocalVersion)
                            {
                                pinfoList.Add(pInfo);
                            }
                        }
                        else
                        {
                            // With no component manager or no component list, a patch for another
                            // sub-product matches nothing and is dropped without error.
                            if (ParentGame.m_componentManager != null && ParentGame.m_componentManager.PatchableComponents != null)
                            {
                                foreach (PatchableComponent pc in ParentGame.m_componentManager.PatchableComponents)
                                {
                                    // Component sub-product names go through region resolution
                                    // first, so the comparison is with the resolved name the patch
                                    // carries.
                                    string productName = LauncherConfigurationManager.ResolveRegionBasedValue(pc.PatchData.SubProductName);

                                    if (productName == pInfo.ProductID.SubProductName)
                                    {
                                        IPatcherManager pm = ParentGame.WorkItem.Services.Get<IPatcherManager>();
                                        // Each matching component's local version is read from the
                                        // patcher manager's settings for that component, not from
                                        // the game.
                                        SubProductSettings pSettings = pm.GetPatcherSettings(pc);

                                        // If several components resolve to the same name and each
                                        // is older, the same patch is added once per component.
                                        if (version > pSettings.LocalVersion)
                                        {
                                            pinfoList.Add(pInfo);
                                        }
                                    }
                                }//end foreach
                            }
                        }
                    }
                    catch
                    {
                        //In case of error, pretend not to be there and let the patcher deal with whatever the real problem is.
                        pinfoList.Add(pInfo);
                    }
                }

                // Stored only after every entry is judged, so Enter sees the final filtered list.
                m_patchesToApply = pinfoList.ToArray();
            }

			/// <summary>
			/// 
			/// </summary>
			public override GameItemState.Status StateStatus
			{
				// Processing marks the game as busy while patches are applied.
				get { return GameItemState.Status.Processing; }
			}

			/// <summary>
			/// 
			/// </summary>
			public override string StateText
			{
				get { return SR.ApplyingUpdatesStateText; }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public override Command[] GetValidCommands()
			{
				List<Command> commands = new List<Command>();

                // The launch command is labelled with the update text while patching runs.
                commands.Add(GetLaunchCommand(SR.CommandUpdate));
				// Cancelling is offered here; ApplyingUpdatesNotCancellableState offers only the
				// launch command.
				commands.Add( new RequestCancelApplyUpdatesCommand( this ) );

				return commands.ToArray();
			}

            /// <summary>
            /// File name (last path segment) of the patch most recently begun, used in every
            /// metrics call; stays empty until the first OperationBegin for a patch step.
            /// </summary>
            private string m_lastPatchApplied = "";

			/// <summary>
			/// 
			/// </summary>
			public override void Enter()
			{
				// Base entry runs first, before the patcher is cached and events are hooked.
				base.Enter();

				m_patcher = ParentGame.Patcher;

                // Lets the parent report the patcher's progress as its own until Patcher_Completed
                // clears it.
                ParentGame.MirroredProgressNotifier = m_patcher;

                // Subscribing before starting the patch means a Completed raised as soon as the
                // operation begins is not missed.
                StartListeningToPatcherEvents();

                // If the patcher is already running, for example when this state follows
                // ApplyingUpdatesNotCancellableState, nothing new is started and this state just
                // waits for its events.
                if (m_patcher.IsBusy == false)
                {
                    if (m_patchesToApply != null)
                    {
                        m_patcher.BeginApplyPatches(m_patchesToApply);
                    }
                    else
                    {
                        // No list means this state was made to pick up interrupted patches, which
                        // the patcher finds by itself.
                        m_patcher.BeginResumeInterruptedPatches();
                    }
                }
			}

            /// <summary>
			/// 
			/// </summary>
			private void StartListeningToPatcherEvents()
			{
                // Locks on this state, as the Completed handler does, so hooking and unhooking do
                // not interleave with a completion on another thread.
                lock (this)
                {
                    m_patcher.IsCancelAllowedChanged += new EventHandler(Patcher_IsCancelAllowedChanged);
                    m_patcher.Completed +=new AsyncOperationCompletedEventHandler(Patcher_Completed);
                    m_patcher.OperationBegin += new ProgressEventHandler(m_patcher_OperationBegin);
                    m_patcher.OperationEnd += new ProgressEventHandler(m_patcher_OperationEnd);
                }
			}
            /// <summary>
            /// Sends a completion metric only for patch-process steps whose progress is a
            /// PatcherPatchProcessOperationState; other operation types are ignored.
            /// </summary>
            void m_patcher_OperationEnd(object sender, ProgressEventArgs args)
            {
                if (args.Progress.OperationType == OperationType.PatchProcess)
                {
                    PatcherPatchProcessOperationState opArgs = args.Progress as PatcherPatchProcessOperationState;
                    if (opArgs != null)
                    {
                        this.ParentGame.WorkItem.MetricsLogger.ApplyingUpdateComplete(this.ParentGame.ID, m_lastPatchApplied);
                    }
                }
            }

            /// <summary>
            /// Records which patch file is now being processed so later metrics, including cancel
            /// and error, name it.
            /// </summary>
            void m_patcher_OperationBegin(object sender, ProgressEventArgs args)
            {
                if (args.Progress.OperationType == OperationType.PatchProcess)
                {
                    PatcherPatchProcessOperationState opArgs = args.Progress as PatcherPatchProcessOperationState;
                    if (opArgs != null)
                    {
                        // Only the final path segment is kept, so metrics show the file name and
                        // not the full local path.
                        m_lastPatchApplied = TALNOVIO.Utilities.PathUtilities.GetLastPartOfPath(opArgs.PatchFilename);
                        this.ParentGame.WorkItem.MetricsLogger.ApplyingUpdateBegin(this.ParentGame.ID, m_lastPatchApplied);
                    }
                }
            }

            /// <summary>
			/// 
			/// </summary>
			private void StopListeningToPatcherEvents()
			{
                // Removal works with fresh delegate instances because delegates compare equal by
                // target and method.
                lock (this)
                {
                    m_patcher.IsCancelAllowedChanged -= new EventHandler(Patcher_IsCancelAllowedChanged);
                    m_patcher.Completed -= new AsyncOperationCompletedEventHandler(Patcher_Completed);
                    m_patcher.OperationBegin -= new ProgressEventHandler(m_patcher_OperationBegin);
                    m_patcher.OperationEnd -= new ProgressEventHandler(m_patcher_OperationEnd);
                }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void Patcher_Completed(object sender, AsyncOperationCompletedEventArgs args)
			{
                // Takes the same lock as ForceCancel, so a completion and a user cancel cannot
                // both move the state at once.
                lock (this)
                {
                    // Unhooked first so this state gets no further patcher events after it hands
                    // over.
                    StopListeningToPatcherEvents();

                    try
                    {
                        // Cancelled wins over Error when both are set, as the flags are tested in
                        // this order.
                        if (args.Cancelled)
                        {
                            this.ParentGame.WorkItem.MetricsLogger.ApplyingUpdateCancelled(this.ParentGame.ID, m_lastPatchApplied);
                            ParentGame.SetCurrentState(this, new ReadyToCheckForUpdatesState(ParentGame));
                        }
                        else if (args.Error != null)
                        {
                            this.ParentGame.WorkItem.MetricsLogger.ApplyingUpdateError(this.ParentGame.ID, m_lastPatchApplied);
                            Logger.LogAndSwallowException("Error occurred while patching: ", args.Error);
                            // When this state was resuming interrupted patches, those are
                            // discarded after the error so they are not picked up again as
                            // interrupted.
                            if (m_patchesToApply == null)
                            {
                                m_patcher.CancelInterruptedPatches();
                            }
                            // The true argument makes the error state show the error at once.
                            ParentGame.SetCurrentState(this, new ErrorStatePatchable(ParentGame, args.Error, true));
                        }
                        else
                        {
                            // On success the game checks for updates again, with
                            // startDownloadIfAvailable set, so any further pending patches are
                            // found.
                            ParentGame.SetCurrentState(this, new CheckingForUpdatesState(ParentGame, true));
                            // Set after the transition, so the new state is entered before the
                            // date changes.
                            ParentGame.LastUpdatedDate = DateTime.Now;
                        }
                    }
                    finally
                    {
                        // Runs on every path, including an exception from a transition, so the
                        // parent stops mirroring this patcher.
                        ParentGame.MirroredProgressNotifier = null;
                    }
                }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void Patcher_IsCancelAllowedChanged(object sender, EventArgs e)
			{
			}

			/// <summary>
			/// 
			/// </summary>
			public override void Exit()
			{
				// Unhooking here covers leaving the state for any reason other than Completed; a
				// second removal of the same handler does nothing.
				base.Exit();
				StopListeningToPatcherEvents();
			}

			#region ICanCancelApplyUpdatesState Members

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public CommandResult RequestCancel()
			{
				// Checked before taking the lock; ForceCancel checks again under the lock because
				// the state may become obsolete in between.
				if( IsObsolete )
				{
					return CommandResult.CommandObsolete;
				}

				return ForceCancel();
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public CommandResult ForceCancel()
			{
                // Same lock as Patcher_Completed, so a cancel cannot race a completion that is
                // already changing the state.
                lock (this)
                {
                    if (IsObsolete)
                    {
                        return CommandResult.CommandObsolete;
                    }

                    // The cancel metric is sent here, before the patcher has actually stopped.
                    this.ParentGame.WorkItem.MetricsLogger.ApplyingUpdateCancelled(this.ParentGame.ID, m_lastPatchApplied);

                    //this is a safe guard for the content auto updater
                    //cleanup the crash recovery path every time it when the patch is canceled and not crashed
                    try
                    {
                        // Any failure while removing the folder is swallowed so the cancel still
                        // goes ahead.
                        if (System.IO.Directory.Exists(ParentGame.CurrentInstallDirectory + @"\~PS"))
                        {
                            System.IO.Directory.Delete(ParentGame.CurrentInstallDirectory + @"\~PS", true);
                        }
                    }
                    catch
                    {

                    }

                    // The actual patcher cancel happens in CancellingApplyingUpdatesState.Enter;
                    // the patch list is passed on so a cancelled run can return to
                    // ReadyToApplyUpdatesState with the same patches.
                    ParentGame.SetCurrentState(this, new CancellingApplyingUpdatesState(ParentGame, m_patchesToApply));

                    // Success means only that the cancelling state was entered, not that patching
                    // has stopped.
                    return CommandResult.Success;
                }
			}

			#endregion
		}
		#endregion

		#region CheckingForUpdatesState Class Definition

		/// <summary>
		/// 
		/// </summary>
		public class CheckingForUpdatesState : LaunchableState
		{
            /// <summary>
            /// Same signature as Patcher_Completed, so the handler can be re-invoked on the owning
            /// thread through Invoke.
            /// </summary>
            private delegate void Patcher_CompletedDelegate(object sender, AsyncOperationCompletedEventArgs args);

			#region Variables


			/// <summary>
			/// 
			/// </summary>
			private bool m_startDownloadIfAvailable = false;

			/// <summary>
			/// Passed to ReadyToPlayPatchableState when no patches are pending, so that state knows
			/// the check ran just before a launch.
			/// </summary>
			private bool m_checkingBeforeLaunch = false;

			#endregion

			#region Methods


            /// <summary>
            /// 
            /// </summary>
            public bool startDownloadIfAvailable
            {
                // Exposes the flag so it can be read or changed after construction.
                get { return m_startDownloadIfAvailable; }
                set { this.m_startDownloadIfAvailable = value; }
            }

			#endregion


            /// <summary>
            /// 
            /// </summary>
            public override ResourceLoad CPULoad
            {
                // Low CPU and bandwidth because a check only asks what patches exist; it does not
                // download or apply them.
                get { return ResourceLoad.Low; }
            }
            /// <summary>
            /// 
            /// </summary>
            public override ResourceLoad BandwidthLoad
            {
                get { return ResourceLoad.Low; }
            }

            /// <summary>
			/// 
			/// </summary>
			/// <param name="parent"></param>
			public CheckingForUpdatesState(GameItem parent, bool startDownloadIfAvailable)
				: base( parent )
			{
				// checkingBeforeLaunch stays false with this constructor.
				m_startDownloadIfAvailable = startDownloadIfAvailable;
			}

            public CheckingForUpdatesState(GameItem parent, bool startDownloadIfAvailable, bool checkingBeforeLaunch)
                : base(parent)
            {
                // The three-argument form is used when the check runs just before a launch.
                m_startDownloadIfAvailable = startDownloadIfAvailable;
                m_checkingBeforeLaunch = checkingBeforeLaunch;
            }

			/// <summary>
			/// 
			/// </summary>
			public override GameItemState.Status StateStatus
			{
				// Processing marks the game as busy during the check.
				get { return GameItemState.Status.Processing; }
			}

			/// <summary>
			/// 
			/// </summary>
			public override string StateText
			{
				get { return SR.CheckingForUpdatesStateText; }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public override Command[] GetValidCommands()
			{
				List<Command> commands = new List<Command>();

				// Only the base launchable commands are offered; this state adds none of its own.
				commands.AddRange( base.GetValidCommands() );

				return commands.ToArray();
			}

            /// <summary>
            /// Cached in Enter and compared with ParentGame.Patcher in Patcher_Completed to ignore
            /// a result from a patcher that has since been replaced.
            /// </summary>
            private IPatcher m_patcher = null;

			/// <summary>
			/// 
			/// </summary>
			public override void Enter()
			{
				base.Enter();

                // Makes sure the parent has a suitable patcher before its Patcher property is
                // read.
                ParentGame.GuaranteeAppropriatePatcherExists();

                m_patcher = ParentGame.Patcher;

                ParentGame.MirroredProgressNotifier = m_patcher;

                // Interrupted patches skip the server check: they are handed straight to
                // ReadyToApplyUpdatesState with a null list instead of a list of new patches.
                if (m_patcher.CheckForInterruptedPatches() != null)
                {
                    try
                    {
                        // Called only for its effect on the patcher; the returned version is not
                        // used, and a failure here must not stop the move to the apply state.
                        m_patcher.GetCurrentVersion();
                    }
                    catch (Exception e)
                    {
                        Logger.LogAndSwallowException("Couldn't get current version. Ignoring.", e);
                    }
                    ParentGame.SetCurrentState(this, new ReadyToApplyUpdatesState(ParentGame, null));
                }
                else
                {
                    // Hooked only on this branch, since only here does an asynchronous operation
                    // start that will raise Completed.
                    m_patcher.Completed += new AsyncOperationCompletedEventHandler(Patcher_Completed);
                    // The result arrives later in Patcher_Completed, possibly on another thread.
                    m_patcher.BeginCheckForPatches();
                }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void Patcher_Completed( object sender, AsyncOperationCompletedEventArgs args )
			{
                try
                {
                    // Unhooked at once, even before the thread check, so the handler runs for one
                    // completion only; removing a handler that is not there does nothing.
                    m_patcher.Completed -= new AsyncOperationCompletedEventHandler(Patcher_Completed);
                }
                catch (Exception)
                {
                }
            
                // A completion from an old patcher is dropped, so it cannot move a game that now
                // uses a different one.
                if (m_patcher != ParentGame.Patcher)
                {
                    return;
                }
                
                // When called off the owning thread, the same handler is queued there with the
                // same arguments and this call returns without acting.
                if (InvokeRequired == true)
                {
                    this.Invoke(new Patcher_CompletedDelegate(Patcher_Completed), new object[] { sender, args });
                    return;
                }

				try
				{
                    // Cancelled is tested before Error, so a cancelled check with an error
                    // attached still returns to ReadyToCheckForUpdatesState.
                    if (args.Cancelled)
                    {
                        ParentGame.SetCurrentState(this, new ReadyToCheckForUpdatesState(ParentGame));
                    }
                    else if (args.Error != null)
                    {
                        // A check error pops up at once only if the user is already looking at the
                        // game's details; otherwise it waits.
                        bool showImmediately = ParentGame.IsShowingDetails;
                        ParentGame.SetCurrentState(this, new ResumableErrorState(ParentGame, args.Error, showImmediately));
                    }
                    else
                    {
                        // A result of another type or null leaves unappliedPatches null, which is
                        // treated like no pending patches.
                        CheckForPatchesResult result = args.OperationResult as CheckForPatchesResult;
                        
                        DownloadablePatchApplicationInfo[] unappliedPatches = null;
                        if (result != null)
                        {
                            unappliedPatches = result.UnappliedPatches;
                            ManifestApplicationInfo[] interruptedPatches = result.InterruptedPatches; 
                        }

                        // Null and empty both mean the game is current, so it goes to
                        // ReadyToPlayPatchableState.
                        if (ArrayUtilities.IsNullOrEmpty(unappliedPatches))
                        {
                            ParentGame.SetCurrentState(this, new ReadyToPlayPatchableState(ParentGame, m_checkingBeforeLaunch));
                        }
                        else
                        {
                            // Only the first patch's deadline is looked at: no deadline, or one
                            // already passed, requires the download; a future deadline lets the
                            // user still play with the update pending.
                            if (unappliedPatches[0].DownloadedPatchInfo.Deadline == null || IsPastDeadlineDate(unappliedPatches[0].DownloadedPatchInfo.Deadline))
                            {
                                ParentGame.SetCurrentState(this, new ReadyToDownloadUpdatesState(ParentGame, unappliedPatches));
                            }
                            else
                            {
                                ParentGame.SetCurrentState(this, new ReadyToPlayUpdateState(ParentGame, unappliedPatches));
                            }
                        }
                    }
				}
                catch (Exception e)
                {
                    // Any exception while choosing the next state puts the game in a resumable
                    // error shown at once, instead of leaving it in the checking state.
                    ParentGame.SetCurrentState(this, new ResumableErrorState(ParentGame, e, true));
                }
			}

            /// <summary>
            /// Tells whether a deadline string, taken as month, day and year digits, is at or
            /// before the current time; any failure counts as past.
            /// </summary>
            private bool IsPastDeadlineDate(string sDeadline)
            {
                try
                {
                    // Current time comes from DownloadingIncrementalUpdateState.InternetNowTime,
                    // not from the local clock.
                    DateTime startTime = DownloadingIncrementalUpdateState.InternetNowTime();

                    // Inserting at 4 first keeps index 2 valid for the second insert, so
                    // "MMDDYYYY" becomes "MMDD/YYYY" and then "MM/DD/YYYY".
                    string sRealDeadline = sDeadline.Insert(4, "/");
                    sRealDeadline = sRealDeadline.Insert(2, "/");

                    // Parsed with the en-US format, which reads the slashed string as month, day,
                    // year regardless of the machine's culture.
                    DateTime endTime = DateTime.Parse(sRealDeadline, CultureInfo.GetCultureInfo("en-US").DateTimeFormat);
                    TimeSpan totalTime = endTime - startTime;

                    // True when none of the span's hour, minute and second components is positive;
                    // for example a span of minus 3 hours gives -3, 0, 0 and returns true, while 2
                    // hours 30 minutes gives Hours 2 and returns false.
                    if (totalTime.Hours <= 0 && totalTime.Minutes <= 0 && totalTime.Seconds <= 0)
                        return true;
                    else
                        return false;
                }
                catch
                {
                    // A null, short or unparsable deadline, or a failure to get the time, all land
                    // here and count as past, which sends the caller to the download state.
                    return true;
                }
                
            }

			/// <summary>
			/// 
			/// </summary>
			public override void Exit()
			{
				// Base exit runs first, then the parent stops mirroring the check's progress.
				base.Exit();

                ParentGame.MirroredProgressNotifier = null;
			}


		}
		#endregion

        #region ApplyingUpdatesNotCancellable
        /// <summary>
        /// Game is patching but can't be cancelled
        /// </summary>
        public class ApplyingUpdatesNotCancellableState : LaunchableState
        {
            /// <summary>
            /// 
            /// </summary>
            /// <param name="parent">Game that is patching</param>
            public ApplyingUpdatesNotCancellableState(GameItem parent, PatchApplicationInfo[] patchesToApply)
                : base(parent)
            {
                // Kept only to pass on to ApplyingUpdatesState when cancelling becomes possible.
                m_patchesToApply = patchesToApply;
            }

            private IPatcher m_patcher = null;
            private PatchApplicationInfo[] m_patchesToApply;

            /// <summary>
            /// 
            /// </summary>
            public override ResourceLoad CPULoad
            {
                // High because a patch is being applied even though it cannot be cancelled yet.
                get { return ResourceLoad.High; }
            }

            /// <summary>
            /// 
            /// </summary>
            public override string StateText
            {
                // Distinct text tells the user that this update cannot be cancelled at the moment.
                get { return SR.ApplyingUpdatesNotCancellableStateText; }
            }

            /// <summary>
            /// 
            /// </summary>
            public override GameItemState.Status StateStatus
            {
                // Processing keeps the game busy while the patch runs.
                get { return GameItemState.Status.Processing; }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public override Command[] GetValidCommands()
            {
                List<Command> commands = new List<Command>();

                // No cancel command is added; cancelling becomes available only after the switch
                // to ApplyingUpdatesState.
                commands.Add(GetLaunchCommand(SR.CommandUpdate));
                
                return commands.ToArray();
            }

            /// <summary>
            /// 
            /// </summary>
            public override void Enter()
            {
                // Unlike ApplyingUpdatesState, Enter starts no patch operation; it only follows
                // one that is already running.
                base.Enter();

                m_patcher = ParentGame.Patcher;
                // Parent mirrors the running patcher's progress while this state is current.
                ParentGame.MirroredProgressNotifier = m_patcher;

                StartListeningToPatcherEvents();
            }

            /// <summary>
            /// 
            /// </summary>
            private void StartListeningToPatcherEvents()
            {
                // Unlike ApplyingUpdatesState, no lock is taken and the OperationBegin and
                // OperationEnd metric events are not hooked.
                m_patcher.IsCancelAllowedChanged += new EventHandler(Patcher_IsCancelAllowedChanged);
                m_patcher.Completed += new AsyncOperationCompletedEventHandler(Patcher_Completed);
            }

            /// <summary>
            /// 
            /// </summary>
            private void StopListeningToPatcherEvents()
            {
                // Removes the same two handlers hooked on entry.
                m_patcher.IsCancelAllowedChanged -= new EventHandler(Patcher_IsCancelAllowedChanged);
                m_patcher.Completed -= new AsyncOperationCompletedEventHandler(Patcher_Completed);
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void Patcher_Completed(object sender, AsyncOperationCompletedEventArgs args)
            {
                lock (this)
                {
                }
            }            

            /// <summary>
            /// 
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void Patcher_IsCancelAllowedChanged(object sender, EventArgs e)
            {
                // Any change in whether cancelling is allowed moves the game to
                // ApplyingUpdatesState with the same patches; its Enter finds the patcher busy and
                // so does not restart patching.
                lock (this)
                {
                    ParentGame.SetCurrentState(this, new ApplyingUpdatesState(ParentGame, m_patchesToApply));
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public override void Exit()
            {
                // Unhooks so this state stops reacting once ApplyingUpdatesState takes over.
                base.Exit();
                StopListeningToPatcherEvents();
            }
        }
        #endregion

        #region CancellingApplyingUpdatesState Class Definition

        /// <summary>
		/// 
		/// </summary>
		public class CancellingApplyingUpdatesState : GameItemState
		{
			/// <summary>
			/// 
			/// </summary>
			/// <param name="parent"></param>
            public CancellingApplyingUpdatesState(GameItem parent, PatchApplicationInfo[] patchesBeingApplied)
				: base( parent )
			{
                // Stored so a cancelled run can return to ReadyToApplyUpdatesState with the same
                // patches, or null when interrupted patches were being resumed.
                m_patchesBeingApplied = patchesBeingApplied;
			}

            /// <summary>
            /// 
            /// </summary>
            public override ResourceLoad CPULoad
            {
                // High because the patcher may keep working until the cancel takes effect.
                get { return ResourceLoad.High; }
            }

			/// <summary>
			/// 
			/// </summary>
			public override GameItemState.Status StateStatus
			{
				// Processing keeps the game busy until the patcher reports completion.
				get { return GameItemState.Status.Processing; }
			}

			/// <summary>
			/// 
			/// </summary>
			public override string StateText
			{
				// Shows that a cancel is in progress.
				get { return SR.CancellingApplyingUpdatesStateText; }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public override Command[] GetValidCommands()
			{
				// Returns an empty array: while cancelling no command is offered, not even launch.
				List<Command> commands = new List<Command>();

				return commands.ToArray();
			}

			/// <summary>
			/// Cached on entry so the handlers cancel and unhook the same patcher.
			/// </summary>
			private IPatcher m_patcher = null;
            private PatchApplicationInfo[] m_patchesBeingApplied;

			/// <summary>
			/// 
			/// </summary>
			public override void Enter()
			{
				base.Enter();

				m_patcher = ParentGame.Patcher;

                // Parent keeps mirroring progress while the patcher winds down.
                ParentGame.MirroredProgressNotifier = m_patcher;

                // Hooked before Cancel so a Completed raised during or soon after the cancel
                // reaches this state.
                StartListeningToPatcherEvents();

				// If cancelling is not allowed yet, nothing is sent now;
				// Patcher_IsCancelAllowedChanged retries when that changes.
				if( m_patcher.IsCancelAllowed )
				{
					m_patcher.Cancel();
				}
			}

			/// <summary>
			/// 
			/// </summary>
			private void StartListeningToPatcherEvents()
			{
                m_patcher.IsCancelAllowedChanged += new EventHandler(Patcher_IsCancelAllowedChanged);
                m_patcher.Completed += new AsyncOperationCompletedEventHandler(Patcher_Completed);
			}

			/// <summary>
			/// 
			/// </summary>
			private void StopListeningToPatcherEvents()
			{
                m_patcher.IsCancelAllowedChanged -= new EventHandler(Patcher_IsCancelAllowedChanged);
                m_patcher.Completed -= new AsyncOperationCompletedEventHandler(Patcher_Completed);
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void Patcher_Completed( object sender, AsyncOperationCompletedEventArgs args )
			{
				// Lock keeps this transition from overlapping the cancel retry in
				// Patcher_IsCancelAllowedChanged.
				lock( this )
				{
					// Unhooked first so no further patcher events reach this state after it hands
					// over.
					StopListeningToPatcherEvents();

                    try
                    {
                        // A successful cancel returns to the ready-to-apply state with the same
                        // patch list, so the user can start it again.
                        if (args.Cancelled)
                        {
                            ParentGame.SetCurrentState(this, new ReadyToApplyUpdatesState(ParentGame, m_patchesBeingApplied));
                        }
                        else if (args.Error != null)
                        {
                            Logger.LogAndSwallowException("Error occurred while patching: ", args.Error);
                            // When the run was resuming interrupted patches, those are discarded
                            // after the error, as in ApplyingUpdatesState.
                            if (m_patchesBeingApplied == null)
                            {
                                m_patcher.CancelInterruptedPatches();
                            }
                            // Error is shown at once, as the true argument requests.
                            ParentGame.SetCurrentState(this, new ErrorStatePatchable(ParentGame, args.Error, true));
                        }
                        else
                        {
                            // The patch finished before the cancel took effect; the game then
                            // rechecks for updates rather than assuming its version.
                            Logger.LogWarning("CancellingApplyingUpdatesState actually saw a patch complete successfully. That is unexpected.");
                            ParentGame.SetCurrentState(this, new ReadyToCheckForUpdatesState(ParentGame));
                        }
                    }
                    finally
                    {
                        // Always clears progress mirroring, even if a transition throws.
                        ParentGame.MirroredProgressNotifier = null;
                    }
				}
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void Patcher_IsCancelAllowedChanged( object sender, EventArgs e )
			{
				// Same lock as Patcher_Completed, so a late cancel cannot be sent while the state
				// is handing over.
				lock( this )
				{
					// Cancel is sent only once the patcher reports it is allowed; a change the
					// other way does nothing.
					if( m_patcher.IsCancelAllowed )
					{
						m_patcher.Cancel();
					}
				}
			}

			/// <summary>
			/// 
			/// </summary>
			public override void Exit()
			{
				base.Exit();
				// Unhooking here covers leaving by some route other than Completed; the second
				// removal does nothing.
				StopListeningToPatcherEvents();
			}

		}
		#endregion

		#region RepairingState Class Definition

		/// <summary>
		/// 
		/// </summary>
		public class RepairingState : LaunchableState
		{
			#region Methods

			/// <summary>
			/// 
			/// </summary>
			/// <param name="parent"></param>
            public RepairingState( GameItem parent )
				: base( parent )
			{
			}

			#endregion

			#region Properties

            /// <summary>
            /// 
            /// </summary>
            public override ResourceLoad CPULoad
            {
                // High CPU and low bandwidth, as set here for a repair.
                get { return ResourceLoad.High; }
            }
            /// <summary>
            /// 
            /// </summary>
            public override ResourceLoad BandwidthLoad
            {
                // Low, as set for the repair state.
                get { return ResourceLoad.Low; }
            }

			/// <summary>
			/// 
			/// </summary>
			public override GameItemState.Status StateStatus
			{
				// Processing keeps the game busy while the repair runs.
				get { return GameItemState.Status.Processing; }
			}

			/// <summary>
			/// 
			/// </summary>
			public override string StateText
			{
				// Text shown to the user while repairing.
				get { return SR.RepairingStateText; }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public override Command[] GetValidCommands()
			{
				List<Command> commands = new List<Command>();

                // Offers the launch command with the update label, plus a cancel command bound to
                // this state.
                commands.Add(GetLaunchCommand(SR.CommandUpdate));
                commands.Add( new RequestCancelRepairCommand( this ) );

				return commands.ToArray();
			}

			#endregion

			/// <summary>
			/// Cached on entry so ForceCancel and the handlers use the patcher that is running the
			/// repair.
			/// </summary>
			private IPatcher m_patcher = null;

			/// <summary>
			/// 
			/// </summary>
			public override void Enter()
			{
				base.Enter();

                // Progress mirroring starts before the repair begins, so its first progress is
                // shown.
                m_patcher = ParentGame.Patcher;
                ParentGame.MirroredProgressNotifier = m_patcher;

                // Completed is hooked before BeginRepair so the result is not missed.
                StartListeningToPatcherEvents();

                // Interrupted patches are discarded before repairing, and the ~PS folder under
                // LastStartLocation (not CurrentInstallDirectory) is removed if present.
                if (m_patcher.CheckForInterruptedPatches() != null)
                {
                    m_patcher.CancelInterruptedPatches();
                    
                    if (Directory.Exists(ParentGame.LastStartLocation + @"\~PS"))
                    {
                        Directory.Delete(ParentGame.LastStartLocation + @"\~PS", true);
                    }
                }

                // Start metric sends local and server versions, with the utility giving an unknown
                // text for a version it cannot give.
                ParentGame.WorkItem.MetricsLogger.RepairBegin(ParentGame.ID, VersionUtilities.ReturnVersionStringOrUnknown(ParentGame.LocalVersion), VersionUtilities.ReturnVersionStringOrUnknown(ParentGame.ServerVersion));
				// Repair runs asynchronously; its outcome arrives in Patcher_Completed.
				m_patcher.BeginRepair(-1, false);
			}

			/// <summary>
			/// 
			/// </summary>
			public override void Exit()
			{
				// Base exit first, then the Completed handler is unhooked.
				base.Exit();

                StopListeningToPatcherEvents();
			}

			/// <summary>
			/// 
			/// </summary>
			private void StartListeningToPatcherEvents()
			{
                // Lock matches the one in Patcher_Completed so hooking and unhooking do not
                // overlap a completion.
                lock( this )
                {
                    m_patcher.Completed += new AsyncOperationCompletedEventHandler(Patcher_Completed);
                }
			}

			/// <summary>
			/// 
			/// </summary>
			private void StopListeningToPatcherEvents()
			{
                // A second removal, after Patcher_Completed already unhooked, does nothing.
                lock( this )
                {
                    m_patcher.Completed -= new AsyncOperationCompletedEventHandler(Patcher_Completed);
                }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void Patcher_Completed( object sender, AsyncOperationCompletedEventArgs args )
			{
				// Lock keeps one completion from running while another thread unhooks.
				lock( this )
				{
					// Unhooked before the transition so the repair's Completed is handled once.
					StopListeningToPatcherEvents();

                    try
                    {
                        // A cancelled repair is logged and returns to ReadyToCheckForUpdatesState,
                        // which does not assume the files are intact.
                        if (args.Cancelled)
                        {
                            Logger.LogError("Repair canceled.");
                            ParentGame.SetCurrentState(this, new ReadyToCheckForUpdatesState(ParentGame));
                        }
                        else if (args.Error != null)
                        {
                            // Error metric carries the same local and server versions as the start
                            // metric.
                            Logger.LogAndSwallowException("Error occurred while repairing: ", args.Error);
                            ParentGame.WorkItem.MetricsLogger.RepairError(ParentGame.ID, VersionUtilities.ReturnVersionStringOrUnknown(ParentGame.LocalVersion), VersionUtilities.ReturnVersionStringOrUnknown(ParentGame.ServerVersion));
                            // Failure to discard interrupted patches is ignored so the error state
                            // is still entered.
                            try
                            {
                                m_patcher.CancelInterruptedPatches();
                            }
                            catch (Exception)
                            {
                                //Ignore.
                            }
                            // Repair errors use the resumable error state, shown at once.
                            ParentGame.SetCurrentState(this, new ResumableErrorState(ParentGame, args.Error, true));
                        }
                        else
                        {
                            ParentGame.WorkItem.MetricsLogger.RepairCompleted(ParentGame.ID, VersionUtilities.ReturnVersionStringOrUnknown(ParentGame.LocalVersion), VersionUtilities.ReturnVersionStringOrUnknown(ParentGame.ServerVersion));
                            // After a good repair, pending incremental patches resume downloading;
                            // with none the game is ready to play.
                            if (ParentGame.IncrementalPatches == null)
                            {
                                ParentGame.SetCurrentState(this, new ReadyToPlayPatchableState(ParentGame));
                            }
                            else
                            {
                                ParentGame.SetCurrentState(this, new DownloadingIncrementalUpdateState(ParentGame, ParentGame.IncrementalPatches, false));
                            }
                        }
                    }
                    finally
                    {
                        ParentGame.MirroredProgressNotifier = null;
                    }
				}
			}

			#region ICanCancelRepairState Members

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public CommandResult RequestCancel()
			{
				// Early exit when the state is obsolete; ForceCancel also checks IsObsolete.
				if( IsObsolete )
				{
					return CommandResult.CommandObsolete;
				}

				// Delegates to ForceCancel, which only proceeds if the patcher currently allows
				// cancelling.
				return ForceCancel();
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public CommandResult ForceCancel()
			{
                // Cancel is only requested when allowed. A repair that cannot be cancelled yet
                // reports failure and this state is kept while the repair runs.
                if (m_patcher.IsCancelAllowed)
                {
                    // Cancel may make the patcher raise Completed with Cancelled set, which leads
                    // Patcher_Completed to its own transition as well.
                    m_patcher.Cancel();
                }
                else
                {
                    return CommandResult.Failure;
                }

                try
                {
                    // Only an IOException from removing the ~PS folder is swallowed here.
                    if (Directory.Exists(ParentGame.LastStartLocation + @"\~PS"))
                    {
                        Directory.Delete(ParentGame.LastStartLocation + @"\~PS", true);
                    }
                }
                catch (IOException)
                {
                }

                // IsObsolete is checked only after the patcher has been cancelled and the folder
                // removed, so an obsolete result still leaves both done.
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }

                // Cancel metric uses the same version pair as the other repair metrics.
                ParentGame.WorkItem.MetricsLogger.RepairCanceled(ParentGame.ID, VersionUtilities.ReturnVersionStringOrUnknown(ParentGame.LocalVersion), VersionUtilities.ReturnVersionStringOrUnknown(ParentGame.ServerVersion));

                // Pending incremental patches take priority, then patchable games go to
                // ReadyToPlayPatchableState, and any other game to ReadyToPlayState.
                if (ParentGame.IncrementalPatches != null)
                {
                    ParentGame.SetCurrentState(this, new DownloadingIncrementalUpdateState(ParentGame, ParentGame.IncrementalPatches, false));
                }
                else if (ParentGame.IsPatchable)
                {
                    ParentGame.SetCurrentState(this, new ReadyToPlayPatchableState(ParentGame));
                }
                else
                {
                    ParentGame.SetCurrentState(this, new ReadyToPlayState(ParentGame));
                }

                // Success is returned once the next state is set, without waiting for the patcher
                // to confirm the cancel.
                return CommandResult.Success;
			}

			#endregion
		}

		#endregion

        /// <summary>
        /// Waits through a LaunchDelay with its own progress shown, then moves to LaunchingState;
        /// the user can cancel during the wait, which sends the game back to a ready state.
        /// m_completed makes sure only one of running and cancelling takes effect.
        /// </summary>
        public class LaunchDelayState : GameItemState, ICanCancelLaunchState
		{
			/// <summary>
			/// Set by RunGame and ForceCancel; RequestCancel returns CommandObsolete once it is
			/// set.
			/// </summary>
			private bool m_completed = false;

            public LaunchDelayState(GameItem parent)
                : base( parent )
			{
                // Starts false for each new delay.
                m_completed = false;
			}

			/// <summary>
			/// 
			/// </summary>
			public override string StateText
			{
                // Text shown while the launch waits.
                get { return SR.LaunchDelayStateText; }
			}

			/// <summary>
			/// 
			/// </summary>
			public override GameItemState.Status StateStatus
			{
				// Processing keeps the game busy during the wait.
				get { return GameItemState.Status.Processing; }
			}

            /// <summary>
            /// Created in Enter; ForceCancel cancels it, so RequestCancel is expected only after
            /// Enter has run.
            /// </summary>
            LaunchDelay m_launchDelay;

			public override void Enter()
			{
                // Parent cast to GameItem so the delay can be set as its mirrored progress source.
                GameItem gameItem = (GameItem)m_parent;

                // The delay object is built with the argument 777 and is also the source of the
                // progress the parent shows.
                m_launchDelay = new LaunchDelay(777);

                // Parent shows the delay's progress as its own.
                gameItem.MirroredProgressNotifier = m_launchDelay;
                
                // Completed is hooked right after BeginDelay, so the delay's result arrives in
                // m_launchDelay_Completed.
                m_launchDelay.BeginDelay();

                m_launchDelay.Completed += new AsyncOperationCompletedEventHandler( m_launchDelay_Completed );
			}

            private void m_launchDelay_Completed(object sender, AsyncOperationCompletedEventArgs args)
            {
                // The game is launched only when the delay ended with no error and was not
                // cancelled; a cancel from ForceCancel ends here and does nothing.
                if (args.Error == null && args.Cancelled == false)
                {
                    this.RunGame();
                }
            }

			#region ICanCancelLaunchState Members

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public CommandResult RequestCancel()
			{
				// A completed delay, whether run or cancelled, cannot be cancelled again.
				if( IsObsolete || m_completed )
				{
					return CommandResult.CommandObsolete;
				}

				return ForceCancel();
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			private CommandResult ForceCancel()
			{
                // ForceCancel is private and reached only through RequestCancel, which has already
                // checked IsObsolete.
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }

                // Set before Cancel so a later RequestCancel sees the delay as done.
                m_completed = true;
                
                m_launchDelay.Cancel();

                // Chooses the ready state to return to from the game's patchability and pending
                // incremental patches.
                RevertState();

                return CommandResult.Success;
			}

			#endregion

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			private CommandResult RunGame()
			{
                // Marks the delay as used so a later cancel request returns CommandObsolete.
                m_completed = true;
                GameItem gameItem = (GameItem)m_parent;

                // Launching itself is done by LaunchingState; this only switches to it.
                this.ParentGame.SetCurrentState(this, new LaunchingState(this.ParentGame));

                return CommandResult.Success;
			}

			/// <summary>
			/// 
			/// </summary>
			private void RevertState()
			{
                GameItem gameItem = (GameItem)m_parent;
                // Patchable games with no incremental patches go to ReadyToPlayPatchableState,
                // patchable games with pending incremental patches resume that download, and
                // others go to ReadyToPlayState.
                if (gameItem.IsPatchable && gameItem.IncrementalPatches == null)
                {
                    this.ParentGame.SetCurrentState(this, new ReadyToPlayPatchableState(this.ParentGame));
                }
                else if (gameItem.IsPatchable && gameItem.IncrementalPatches != null)
                {
                    this.ParentGame.SetCurrentState(this, new DownloadingIncrementalUpdateState(this.ParentGame, this.ParentGame.IncrementalPatches, false));
                }
                else
                {
                    this.ParentGame.SetCurrentState(this, new ReadyToPlayState(this.ParentGame));
                }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public override Command[] GetValidCommands()
			{
                List<Command> otherCommandList = new List<Command>();
                // Cancel is the only command while the delay runs.
                otherCommandList.Add(new RequestCancelLaunchCommand(this));

                return otherCommandList.ToArray();
			}
        }

        /// <summary>
        /// Error state for patchable games that adds update checks, patch application and repair to
        /// the base ErrorState, each Request method asking the work item for permission before
        /// calling its Force counterpart.
        /// </summary>
        public class ErrorStatePatchable : ErrorState, ICanCheckForUpdatesState, ICanApplyPatchState, ICanRepairState
        {
            /// <summary>
			/// 
			/// </summary>
			/// <param name="parent"></param>
			/// <param name="triggeringException"></param>
            public ErrorStatePatchable(GameItem parent, Exception triggeringException, bool displayErrorImmediately)
				: base( parent, triggeringException, displayErrorImmediately )
			{
			}

			#region ICanCheckForUpdatesState Members

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
            public CommandResult RequestCheckForUpdates(bool startDownloadIfAvailable)
			{
				// IsObsolete is checked before asking the work item for permission, so an old
				// state never issues the request.
				if( IsObsolete )
				{
					return CommandResult.CommandObsolete;
				}

                // Work item decides whether a check may run now; a refusal returns Failure and
                // leaves the state as it is.
                if (this.ParentGame.WorkItem.RequestToCheckForUpdates(this.ParentGame))
                {
                    return ForceCheckForUpdates(startDownloadIfAvailable);
                }
                else
                {
                    return CommandResult.Failure;
                }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public CommandResult ForceCheckForUpdates(bool startDownloadIfAvailable)
			{
				if( IsObsolete )
				{
					return CommandResult.CommandObsolete;
				}

                // A running game is not moved to the checking state, yet Success is still
                // returned.
                if (this.ParentGame.IsRunning == false)
                {
                    ParentGame.SetCurrentState(this, new CheckingForUpdatesState(ParentGame, startDownloadIfAvailable));
                }

				return CommandResult.Success;
			}

			#endregion

			#region ICanRepairState Members

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public CommandResult RequestRepair()
			{
				// Same order as the update check: IsObsolete first, then the work item's
				// permission.
				if( IsObsolete )
				{
					return CommandResult.CommandObsolete;
				}

                // When the work item refuses, Failure is returned and no repair starts.
                if (this.ParentGame.WorkItem.RequestRepair(this.ParentGame))
                {
                    return ForceRepair();
                }
                else
                {
                    return CommandResult.Failure;
                }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public CommandResult ForceRepair()
			{
				if( IsObsolete )
				{
					return CommandResult.CommandObsolete;
				}

				// RepairingState.Enter starts the repair after discarding any interrupted patches.
				ParentGame.SetCurrentState( this, new RepairingState( ParentGame ) );

				return CommandResult.Success;
			}

			#endregion

			#region ICanApplyPatchState Members

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public CommandResult ForceApplyPatch(string patchFilename)
			{
				// Lets a single patch file be applied straight from the error state.
				if( IsObsolete )
				{
					return CommandResult.CommandObsolete;
				}

                // Product ID for the patch is read from the file by the ApplyingUpdatesState
                // constructor.
                ParentGame.SetCurrentState(this, new ApplyingUpdatesState(ParentGame, patchFilename));

				return CommandResult.Success;
			}

			#endregion

            /// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public override Command[] GetValidCommands()
			{
				// Commands offered after an error: launch, error details, check for updates,
				// repair (only when the game is repairable), and running without updating.
				List<Command> commands = new List<Command>();

                commands.Add(new RequestLaunchCommand((ICanLaunchState)this, SR.CommandLaunch));
                commands.Add( new RequestGetErrorInformation( this ) );


                commands.Add(new RequestCheckForUpdatesCommand((ICanCheckForUpdatesState)this, SR.CommandRequestCheckForUpdates));

                // Repair is offered only when the parent reports the game can be repaired.
                if (ParentGame.IsRepairable)
                {
                    commands.Add(new RequestRepairCommand(this));
                }

                commands.Add(new RequestRunCommand((ICanRunState)this, SR.CommandLaunchWithoutUpdating));

                return commands.ToArray();
            }
        }

        /// <summary>
        /// Same behaviour and commands as ErrorStatePatchable, but reports itself as resumable and
        /// uses the general error text.
        /// </summary>
        public class ResumableErrorState : ErrorStatePatchable
        {
            #region Properties
            /// <summary>
			/// 
			/// </summary>
			public override string StateText
			{
				// Uses the general error text from the resources.
				get { return SR.ErrorStateText; }
			}

			/// <summary>
			/// 
			/// </summary>
			public override bool IsResumable
			{
				// Always true, marking this error as one the game can continue from.
				get { return true; }
			}

            #endregion        

            /// <summary>
			/// 
			/// </summary>
			/// <param name="parent"></param>
			/// <param name="triggeringException"></param>
            public ResumableErrorState(GameItem parent, Exception triggeringException, bool displayErrorImmediately)
				: base( parent, triggeringException, displayErrorImmediately )
			{
			}

            /// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public override Command[] GetValidCommands()
			{
                // Offers exactly the commands of ErrorStatePatchable.
                return base.GetValidCommands();
            }
		}
	}
}
