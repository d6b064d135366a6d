/*
 * Manages three parts of a game item's life: a background incremental-patch download, the launch,
 * and the error states. Each is a state object that moves its parent GameItem on with
 * SetCurrentState. DownloadingIncrementalUpdateState attaches to the parent's patcher and
 * downloads the patches while the game stays playable. It then waits on a timer for the deadline
 * of the first patch and moves to ReadyToDownloadUpdatesState once that deadline is reached.
 * LaunchingState can run a login on a pool thread before starting the game, then picks the next
 * state, which can be the download state again while patches are still pending. ErrorState and its
 * install subclass offer a relaunch, error details and, for an unfinished install, cancellation.
 */
using Microsoft.Win32;
using TALNOVIO.Launcher.Forms;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Launcher.StateMachine;
using TALNOVIO.Logging;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace TALNOVIO.Launcher.GameItems
{
	/// <summary>
	/// The base class for GameProduct launched from the launcher
	/// </summary>
	public partial class GameItem : LauncherItemBase, IPatchable
	{
        public partial class DownloadingIncrementalUpdateState : LaunchableState,
			ICanRunState,
			ICanRepairState,
			ICanCheckForUpdatesState
		{
            /// <summary>
            /// Its signature matches Patcher_Completed, so that handler can re-invoke itself on the
            /// UI thread.
            /// </summary>
            private delegate void Patcher_CompletedDelegate(object sender, AsyncOperationCompletedEventArgs args);
            /// <summary>
            /// These parameterless delegates are passed to Invoke by the timer callback, so
            /// UpdateMenuItems and GoToReadyState run through Invoke rather than directly on the
            /// timer's thread.
            /// </summary>
            public delegate void UpdateContextMenu();
            public delegate void ChangeToReadyState();
            /// <summary>
            /// True while a download is running. Together with m_bPaused it decides whether
            /// GetValidCommands offers pause, resume or neither. It starts true because Enter
            /// begins a download at once.
            /// </summary>
            private bool m_downloading = true;

            public DownloadingIncrementalUpdateState(GameItem parent,
                DownloadablePatchApplicationInfo[] patchesToDownload,
                bool startApplicationAfterDownload)
                : base(parent)
            {
                // The patch list is kept for the life of the state. Enter publishes it on the
                // parent, and both deadline checks read the Deadline of its first entry.
                m_patchesToDownload = patchesToDownload;
                m_applyPatchesAfterDownload = startApplicationAfterDownload;
                // No timer exists until a download completes before its deadline. The Completed
                // counter starts at zero, so the first StartPatching subscribes the handler.
                m_Timer = null;
                iPatchCompleteInstances = 0;
            }

			public override GameItemState.Status StateStatus
			{
				get
				{
					// Reports ReadyToPlay even while downloading, so the game stays playable
					// during the background download; RequestRun goes straight to
					// LaunchDelayState.
					return GameItemState.Status.ReadyToPlay;
				}
			}

			public override String StateText
			{
				get
				{
					return SR.ReadyToPlayStateText;
				}
			}

			public override Command[] GetValidCommands()
			{
				List<Command> commands = new List<Command>();
				commands.AddRange(base.GetValidCommands());
                // Checking for updates is always offered here; ForceCheckForUpdates decides later
                // whether a check can actually start while patching.
                commands.Add(new RequestCheckForUpdatesCommand(this as ICanCheckForUpdatesState));
                if (ParentGame.IsRepairable)
				{
					commands.Add(new RequestRepairCommand(this));
				}

                // Pause is offered while an active, unpaused download runs, and resume only after
                // a cancel has marked the state paused. When the download has finished, both flags
                // are false and neither command appears.
                if (m_downloading && !m_bPaused)
                {
                    commands.Add(new RequestPauseDownloadUpdatesCommand(this));
                }
                else if (m_bPaused)
                {
                    commands.Add(new RequestResumeDownloadUpdatesCommand(this));
                }

                return commands.ToArray();
			}

            public override void Enter()
            {
                base.Enter();
                // Publishing the list lets LaunchingState.RevertState recreate this state with the
                // same patches after a launch attempt; GoToReadyState clears it again.
                ParentGame.IncrementalPatches = m_patchesToDownload;
                m_patcher = ParentGame.Patcher;
                // The parent takes its mirrored progress from this patcher until Exit sets it back
                // to null.
                ParentGame.MirroredProgressNotifier = m_patcher;
                ParentGame.WorkItem.MetricsLogger.DownloadingUpdatesStarted(ParentGame.ID);
                // Reset so that StartPatching subscribes the Completed handler exactly once for
                // this entry.
                iPatchCompleteInstances = 0;

                StartPatching(); 
            }

            /// <summary>
            /// Attaches the handlers and starts the download unless the parent is already patching.
            /// The counter guards Completed so repeated calls from ForceResume don't add a second
            /// completion handler. Patcher_Completed decrements the counter, which lets the next
            /// resume subscribe again.
            /// </summary>
            private void StartPatching()
            {
                if (iPatchCompleteInstances == 0)
                {
                    m_patcher.Completed += new AsyncOperationCompletedEventHandler(Patcher_Completed);
                    iPatchCompleteInstances++;
                }
                m_patcher.OperationBegin += new ProgressEventHandler(m_patcher_OperationBegin);
                m_patcher.OperationEnd += new ProgressEventHandler(m_patcher_OperationEnd);
                // If the parent is already patching, for example when this state is entered again
                // while an earlier download is still running, only the handlers are attached and
                // the running download is left alone.
                if (!ParentGame.IsPatching)
                {
                    ParentGame.IsPatching = true;
                    m_downloading = true;
                    // ParentGame.PatchingComplete is given to the patcher as its completion
                    // callback; the Cancelled branch of Patcher_Completed calls it directly with
                    // null.
                    m_patcher.BeginDownloadPatches(m_patchesToDownload, ParentGame.PatchingComplete);
                }
            }

            /// <summary>
            /// Timer callback, raised on a thread-pool thread because the timer has no
            /// synchronizing object. It re-reads the deadlines from the patch-list manifest. It
            /// then either returns to ReadyToDownloadUpdatesState once the deadline is reached, or
            /// starts another download, retrying every 10 seconds while the parent is busy
            /// patching.
            /// </summary>
            public void StartPatching(object sender, ElapsedEventArgs e)
            {
                // Exit and earlier ticks set the timer to null, so a tick that arrives after that
                // does nothing.
                if (m_Timer != null)
                {
                    // Manifest loading, attribute lookups and date parsing can all throw. Any
                    // exception is swallowed, and since m_Timer has already been cleared no retry
                    // follows.
                    try
                    {
                        m_Timer.Stop();
                        // Clearing the timer first makes each timer fire at most once; any further
                        // wait needs the new timer created below.
                        m_Timer = null;

                        string path = m_patcher.GetPatchListManifest;

                        XmlDocument manifest = new XmlDocument();
                        manifest.Load(path);

                        // Each Patch element's FileHash attribute is matched against a patch's
                        // hash, and that element's Deadline is copied onto the patch. Patches with
                        // no match keep their previous Deadline.
                        XmlNodeList nl = manifest.SelectNodes("NCPatchServerResponse//PatchListManifest//Patches//Patch");
                        foreach (DownloadablePatchApplicationInfo dpai in m_patchesToDownload)
                        {
                            foreach (XmlNode node in nl)
                            {
                                string node_val = node.Attributes.GetNamedItem("FileHash").Value;
                                if (node_val == dpai.DownloadedPatchInfo.FileHash.ToString())
                                {
                                    dpai.DownloadedPatchInfo.Deadline = node.Attributes.GetNamedItem("Deadline").Value;
                                    break;
                                }
                            }
                        }

                        // Deadline is a digit string with no separators. Inserting "/" at index 4
                        // and then at index 2 turns an eight-character value "abcdefgh" into
                        // "ab/cd/efgh", which en-US rules parse as month/day/year.
                        String t2 = m_patchesToDownload[0].DownloadedPatchInfo.Deadline.Insert(4, "/");
                        t2 = t2.Insert(2, "/");

                        DateTime published = DateTime.Parse(t2, CultureInfo.GetCultureInfo("en-US"));
                        // Positive while the deadline is still ahead of the current time reported
                        // by InternetNowTime.
                        TimeSpan tSpan = published - InternetNowTime();

                        if (IsPatchTime(tSpan))
                        {
                            // Deadline reached: the move to ReadyToDownloadUpdatesState goes
                            // through Invoke instead of running on the timer thread.
                            Invoke(new ChangeToReadyState(GoToReadyState), null);
                        }

                        else
                        {
                            // Same single-subscription guard as in StartPatching().
                            if (iPatchCompleteInstances == 0)
                            {
                                m_patcher.Completed += new AsyncOperationCompletedEventHandler(Patcher_Completed);
                                iPatchCompleteInstances++;
                            }
                            if (!ParentGame.IsPatching)
                            {
                                ParentGame.IsPatching = true;
                                // The menu flags are reset to downloading and not paused before
                                // the download begins, so pause is offered again.
                                Invoke(new UpdateContextMenu(UpdateMenuItems), null);
                                m_patcher.BeginDownloadPatches(m_patchesToDownload,
                                        ParentGame.PatchingComplete);
                            }

                            else
                            {
                                //try again to patch in 10 seconds
                                if (m_Timer == null)
                                {
                                    m_Timer = new System.Timers.Timer();
                                    // 10,000 ms. The handler is this same method, so the loop
                                    // continues until IsPatching clears or the deadline passes.
                                    m_Timer.Interval = 10000;
                                    m_Timer.Elapsed += new ElapsedEventHandler(StartPatching);
                                    m_Timer.Enabled = true;
                                    m_Timer.Start();
                                }
                            }
                        }
                    }
                    catch { }
                }
            }

            /// <summary>
            /// Clears the pending patch list so RevertState no longer returns to this state, then
            /// hands the same patches to ReadyToDownloadUpdatesState.
            /// </summary>
            private void GoToReadyState()
            {
                ParentGame.IncrementalPatches = null;
                ParentGame.SetCurrentState(this,
                    new ReadyToDownloadUpdatesState(ParentGame, m_patchesToDownload));
            }

            /// <summary>
            /// Restores the downloading flags, then raises the state-changed notification with the
            /// current state as both old and new, which republishes the state without a transition.
            /// </summary>
            private void UpdateMenuItems()
            {
                m_downloading = true;
                m_bPaused = false;
                ParentGame.OnStateMachineStateChanged(ParentGame.CurrentGameState, 
                    ParentGame.CurrentGameState);
            }

            /// <summary>
            /// Logs the end of each individual file download, using the file name recorded by
            /// OperationBegin.
            /// </summary>
            void m_patcher_OperationEnd(object sender, ProgressEventArgs args)
            {
                if (args.Progress.OperationType == OperationType.IndividualDownloadProgress)
                {
                    if (args.Progress as Downloaders.DownloadOperationState != null)
                    {
                        ParentGame.WorkItem.MetricsLogger.DownloadUpdateEnd(
                            ParentGame.ID, m_lastPatchDownloaded);
                    }
                }
            }

            /// <summary>
            /// Records the last path segment of the file now downloading; the end, pause and error
            /// metrics report this same name.
            /// </summary>
            void m_patcher_OperationBegin(object sender, ProgressEventArgs args)
            {
                if (args.Progress.OperationType == OperationType.IndividualDownloadProgress)
                {
                    Downloaders.DownloadOperationState dos = args.Progress as Downloaders.DownloadOperationState;
                    if (dos != null)
                    {
                        m_lastPatchDownloaded = PathUtilities.GetLastPartOfPath(dos.FileName);
                        ParentGame.WorkItem.MetricsLogger.DownloadUpdateBegin(
                            ParentGame.ID, m_lastPatchDownloaded);
                    }
                }
            }


            /// <summary>
            /// Runs when the patcher finishes, is cancelled or fails. A cancel marks the state
            /// paused, and an error moves to ResumableErrorState. On success, the state either ends
            /// the wait at once if the deadline has passed, or shows a one-time notice and
            /// schedules the timer for the deadline.
            /// </summary>
            void Patcher_Completed(object sender, AsyncOperationCompletedEventArgs args)
            {
                // The event can be raised on another thread, so the handler re-invokes itself on
                // the UI thread and returns.
                if (InvokeRequired)
                {
                    Invoke(new Patcher_CompletedDelegate(Patcher_Completed), new object[] { sender, args });
                    return;
                }
                try
                {
                    // This handler unsubscribes itself first, so each completion is handled once.
                    // It has already moved to the UI thread, so the removal and decrement happen
                    // only once.
                    m_patcher.Completed -= new AsyncOperationCompletedEventHandler(Patcher_Completed);
                    // Dropping the counter back to zero lets a later ForceResume subscribe again.
                    iPatchCompleteInstances--;
                }
                catch (Exception) { }
                // A completion from a patcher that is no longer the parent's current patcher is
                // ignored.
                if (m_patcher == ParentGame.Patcher)
                {
                    try
                    {
                        // The cancel comes from ForcePause. The download is treated as paused and
                        // can be continued through ForceResume.
                        if (args.Cancelled)
                        {
                            ParentGame.WorkItem.MetricsLogger.DownloadUpdatePaused(ParentGame.ID, m_lastPatchDownloaded);
                            m_bPaused = true;
                            m_downloading = false;
                            // Calls the same parent callback the patcher was given in
                            // BeginDownloadPatches, passing null.
                            ParentGame.PatchingComplete(null);

                            ParentGame.OnStateMachineStateChanged(ParentGame.CurrentGameState,
                                ParentGame.CurrentGameState);
                        }
                        else if (args.Error != null)
                        {
                            ParentStateMachine.WorkItem.MetricsLogger.DownloadUpdateError(
                                ParentGame.ID, m_lastPatchDownloaded);
                            // Errors leave this state; ResumableErrorState receives the parent's
                            // current detail-view flag.
                            ParentGame.SetCurrentState(this,
                                new ResumableErrorState(ParentGame, args.Error, ParentGame.IsShowingDetails));
                        }
                        else if (ParentGame.IncrementalPatches != null)
                        {

                            // Same deadline parsing as in the timer callback, using the Deadline
                            // last copied onto the first patch.
                            String t2 = m_patchesToDownload[0].DownloadedPatchInfo.Deadline.Insert(4, "/");
                            t2 = t2.Insert(2, "/");

                            DateTime published = DateTime.Parse(t2, CultureInfo.GetCultureInfo("en-US"));

                            TimeSpan tSpan = published - InternetNowTime();

                            // The deadline has passed and the first patch is on disk, so the wait
                            // is over: the done.dat marker is removed and the game moves on to
                            // ReadyToDownloadUpdatesState.
                            if (File.Exists(ParentGame.IncrementalPatches[0].LocalPatchFilename) &&
                                (IsPatchTime(tSpan) ))
                            {
                                try
                                {
                                    // done.dat in the install directory records that the
                                    // download-done notice was shown; deleting it lets the notice
                                    // appear again for the next update.
                                    if (File.Exists(ParentGame.CurrentInstallDirectory + "\\done.dat"))
                                    {
                                        File.Delete(ParentGame.CurrentInstallDirectory + "\\done.dat");
                                    }
                                }
                                catch { }
                                ParentGame.WorkItem.MetricsLogger.DownloadingUpdatesFinished(ParentGame.ID);
                                ParentGame.IncrementalPatches = null;
                                ParentGame.SetCurrentState(this,
                                    new ReadyToDownloadUpdatesState(ParentGame, m_patchesToDownload));
                            }
                            else
                            {
                                // bFlag stays true only when every pending patch file exists
                                // locally.
                                bool bFlag = true;
                                foreach (DownloadablePatchApplicationInfo file in ParentGame.IncrementalPatches)
                                {
                                    if (!File.Exists(file.LocalPatchFilename))
                                    {
                                        bFlag = false;
                                        break;
                                    }
                                }

                                if (bFlag)
                                { 
                                    // The notice is shown once per update, because creating
                                    // done.dat afterwards suppresses it on later completions.
                                    if (!File.Exists(ParentGame.CurrentInstallDirectory + "\\done.dat"))
                                    {
                                        String doneMsg = LocalizedStrings.GetString("IncUpdateState_DoneDesc");
                                        doneMsg = doneMsg.Replace("<game>", ParentGame.ID);
                                        doneMsg = doneMsg.Replace("<version>", ParentGame.IncrementalPatches[0].DownloadedPatchInfo.TargetVersion);
                                        // <date> becomes the month/day/year of the parsed
                                        // deadline, without zero padding.
                                        doneMsg = doneMsg.Replace("<date>", String.Format("{0}/{1}/{2}", published.Month, published.Day, published.Year));

                                        String title = LocalizedStrings.GetString("IncUpdateState_DoneTitle");
                                        LauncherMessageBoxForm msgBox = new LauncherMessageBoxForm(doneMsg, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        // ShowDialog blocks this handler until the user closes the
                                        // notice.
                                        msgBox.ShowDialog();
                                        msgBox.Dispose();
                                        // Creates an empty file; only its existence is checked.
                                        StreamWriter sw = new StreamWriter(ParentGame.CurrentInstallDirectory + "\\done.dat");
                                        sw.Close();
                                        sw.Dispose();
                                    }
                                }

                                // Timer delay in milliseconds, built from the Hours, Minutes and
                                // Seconds of tSpan plus a random 0–2 hours and 0–29 minutes.
                                // Example: a span of 3 h 20 m 10 s with random values 1 and 5
                                // gives (3+1)·3,600,000 + (20+5)·60,000 + 10·1,000 = 15,910,000
                                // ms.
                                int iTime = (tSpan.Hours + RandomNumber(0,3)) * 60 * 60 * 1000 + (tSpan.Minutes + RandomNumber(0,30)) * 60 * 1000 + (tSpan.Seconds) * 1000 ;
                                // An existing timer is kept, so a second completion doesn't
                                // schedule a second wait.
                                if (m_Timer == null)
                                {
                                    m_Timer = new System.Timers.Timer();
                                    // The -HCLTEST game argument replaces the computed delay with
                                    // 15 seconds.
                                    if (ParentGame.UserGameArguments != null && ParentGame.UserGameArguments.Contains("-HCLTEST"))
                                    {
                                        m_Timer.Interval = 15000;
                                    }
                                    else
                                    {
                                        m_Timer.Interval = iTime;
                                    }
                                    // When the timer fires, StartPatching(sender, e) re-reads the
                                    // deadline and decides again.
                                    m_Timer.Elapsed += new ElapsedEventHandler(StartPatching);
                                    m_Timer.Enabled = true;
                                    m_Timer.Start();
                                }
                            }
                            // The download has finished whether or not the deadline was reached,
                            // so after this notification neither pause nor resume is offered.
                            m_downloading = false;
                            m_bPaused = false;
                            ParentGame.OnStateMachineStateChanged(ParentGame.CurrentGameState,
                                ParentGame.CurrentGameState);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure while handling the completion, including deadline parsing or
                        // file access, ends in ResumableErrorState with the error shown at once.
                        ParentGame.SetCurrentState(this,
                            new ResumableErrorState(ParentGame, e, true));
                    }
                }
            }

            /// <summary>
            /// Returns a value from min up to max - 1, since Random.Next excludes its upper bound.
            /// </summary>
            private int RandomNumber(int min, int max)
            {
                Random random = new Random();
                return random.Next(min, max);
            }

            /// <summary>
            /// True once the deadline is less than a minute away or already past. TimeSpan
            /// components share the span's sign, so a negative span has all three at or below zero.
            /// A span of 0 d 0 h 0 m 45 s also counts, while 0 d 2 h 0 m does not.
            /// </summary>
            private bool IsPatchTime(TimeSpan tSpan)
            {
                if (tSpan.Days <= 0 && tSpan.Hours <= 0 && tSpan.Minutes <= 0)
                    return true;

                return false;
            }
            
            /// <summary>
            /// Gets the current time from a web time service by reading the first line of the
            /// response as seconds since the Unix epoch. Any failure in the request or the parse
            /// falls back to DateTime.Now.
            /// </summary>
            public static DateTime InternetNowTime()
            {
                try
                {
                    WebClient wc = new WebClient();
                    Stream response_stream = wc.OpenRead("http://time.example/global/includes/php/time/serverTime.php");
                    StreamReader stream_reader = new StreamReader(response_stream);
                    string t_val = null;
                    t_val = stream_reader.ReadLine();
                    stream_reader.Close();
                    stream_reader.Dispose();
                    response_stream.Close();
                    response_stream.Dispose();

                    DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
                    dt = dt.AddSeconds(double.Parse(t_val));
                    return dt;
                }
                catch{
                    return DateTime.Now;
                }
            }

			/// <summary>
			/// Undoes Enter: removes all three handlers, stops mirroring progress, and stops any
			/// pending deadline timer so its callback becomes a no-op.
			/// </summary>
			public override void Exit()
			{
				base.Exit();
				m_patcher.OperationBegin -= new ProgressEventHandler(m_patcher_OperationBegin);
				m_patcher.OperationEnd -= new ProgressEventHandler(m_patcher_OperationEnd);
                m_patcher.Completed -= new AsyncOperationCompletedEventHandler(Patcher_Completed);
                iPatchCompleteInstances--;
 
                ParentGame.MirroredProgressNotifier = null;
                if (m_Timer != null)
                {
                    m_Timer.Stop();
                    m_Timer = null;
                }
			}

			public CommandResult RequestPause()
			{
				if (IsObsolete)
				{
					return CommandResult.CommandObsolete;
				}
				
				return ForcePause();
			}

			/// <summary>
			/// Pausing only cancels the patcher; the paused flags are set later, when
			/// Patcher_Completed sees Cancelled.
			/// </summary>
			public CommandResult ForcePause()
			{
				if (IsObsolete)
				{
					return CommandResult.CommandObsolete;
				}
				
				m_patcher.Cancel();
				return CommandResult.Success;
			}

			public CommandResult RequestResume(bool applyPatchesAfterDownload)
			{
				if (IsObsolete)
				{
					return CommandResult.CommandObsolete;
				}
				
				return ForceResume(true);
			}

			/// <summary>
			/// Clears the pause flags and refreshes the commands before StartPatching subscribes
			/// again and restarts the download if the parent isn't already patching.
			/// </summary>
			public CommandResult ForceResume(bool applyPatchesAfterDownload)
			{
                if (IsObsolete)
				{
					return CommandResult.CommandObsolete;
				}
                m_bPaused = false;
                m_downloading = true;
                ParentGame.OnStateMachineStateChanged(ParentGame.CurrentGameState,
                                ParentGame.CurrentGameState);
                StartPatching();
				return CommandResult.Success;
			}

			#region ICanRunState Members

			public CommandResult RequestRun()
			{
				return ForceRun();
			}

			public CommandResult ForceRun()
			{
                // Running is allowed during the background download; the game moves to
                // LaunchDelayState and leaves this state.
                ParentGame.SetCurrentState(this, new LaunchDelayState(ParentGame));
				return CommandResult.Success;
			}
			#endregion

			#region ICanRepairState Members

			public CommandResult RequestRepair()
			{
				if (IsObsolete)
				{
					return CommandResult.CommandObsolete;
				}
				
				// We check for validity because the CheckForUpdates command can interfere with downloads
				if (!ParentGame.IsPatching)
				{
					// The work item may decline the repair, in which case Failure is returned.
					if (ParentGame.WorkItem.RequestRepair(ParentGame))
					{
						return ForceRepair();
					}
				}
				else
				{
					// While patching, the work item's game window is shown instead and Failure is
					// returned.
					ParentGame.WorkItem.PopUpWorkingGameWindow(ParentGame, true, true, false);
				}
				
				return CommandResult.Failure;
			}

			public CommandResult ForceRepair()
			{
				if (IsObsolete)
				{
					return CommandResult.CommandObsolete;
				}
				
				ParentGame.SetCurrentState(this, new RepairingState(ParentGame));
				return CommandResult.Success;
			}
			#endregion

			#region ICanCheckForUpdatesState Members

			public CommandResult RequestCheckForUpdates(bool startDownloadIfAvailable)
			{
				if (IsObsolete)
				{
                    return CommandResult.CommandObsolete;
				}
				
				if (ParentGame.WorkItem.RequestToCheckForUpdates(ParentGame))
				{
					return ForceCheckForUpdates(startDownloadIfAvailable);
				}
				
				return CommandResult.Failure;
			}

			public CommandResult ForceCheckForUpdates(bool startDownloadIfAvailable)
			{
				if (IsObsolete)
				{
                    return CommandResult.CommandObsolete; 
				}
                // Moves to CheckingForUpdatesState only when the parent is neither patching nor
                // running; while patching, the game window is shown instead. Success is returned
                // in every case that isn't obsolete.
                if (!ParentGame.IsPatching)
                {
                    if (!ParentGame.IsRunning)
                    {
                        ParentGame.SetCurrentState(
                    this, new CheckingForUpdatesState(ParentGame, startDownloadIfAvailable));
                        ParentGame.WorkItem.PopUpWorkingGameWindow(ParentGame, true, false, false);
                    }
                }
                else
                {
                    ParentGame.WorkItem.PopUpWorkingGameWindow(ParentGame, true, false, false);
                }
				return CommandResult.Success;
			}
			#endregion
		}

		/// <summary>
		/// Failure state that reports InputRequired and logs its exception when created.
		/// IsResumable is false here, and subclasses can override it.
		/// </summary>
		public class ErrorState : LaunchableState, ICanRunState
		{
			private Exception m_triggeringException;
			private bool m_displayErrorImmediately;

			public Exception TriggeringException
			{
				get { return m_triggeringException; }
			}

			public virtual bool IsResumable
			{
				get
				{
					return false;
				}
			}

			public ErrorState(GameItem parent, Exception triggeringException, bool displayErrorImmediately)
				: base(parent)
			{
				// A null exception is rejected, so TriggeringException is never null.
				if (triggeringException == null)
				{
					throw new ArgumentNullException("triggeringException can't be null.", "triggeringException");
				}
				
				Logger.LogAndSwallowException("Creating ErrorState", triggeringException);
				m_triggeringException = triggeringException;
				m_displayErrorImmediately = displayErrorImmediately;
			}

			public override GameItemState.Status StateStatus
			{
				get
				{
					return GameItemState.Status.InputRequired;
				}
			}

			public override String StateText
			{
				get
				{
					return SR.ErrorStateText;
				}
			}

			public override void Enter()
            {
				base.Enter();
                // The install directory is verified before IsInstalled is read, so the check below
                // sees the current location.
                ParentGame.VerifyCurrentInstallDirectory();
				// Error details pop up on entry only when requested and when the game is
				// installed.
				if (m_displayErrorImmediately && ParentGame.IsInstalled)
                {
					RequestGetErrorInformation();
                }
			}

			/// <summary>
			/// Resets the Game and requests that it be launched again.
			/// </summary>
			/// <returns></returns>
			public override CommandResult RequestLaunch()
			{
				if (IsObsolete)
				{
                    return CommandResult.CommandObsolete;
				}
				
				// The parent is reset before the work item is asked to launch it again.
				ParentGame.Reset();
				ParentGame.WorkItem.RequestToLaunch(ParentGame, true, false);
                return CommandResult.Success;
			}

			/// <summary>
			/// Asks the work item to show error details; Success or Failure follows its answer.
			/// </summary>
			public CommandResult RequestGetErrorInformation()
			{
				GameItem parentProduct = (GameItem)ParentStateMachine;

				if (parentProduct.WorkItem.RequestErrorInformation(parentProduct))
				{
					return CommandResult.Success;
				}
				
				return CommandResult.Failure;
			}
			
			#region ICanRunState Members

			public CommandResult RequestRun()
			{
				GameItem parentProduct = (GameItem)ParentStateMachine;

				// The work item must approve the run first; only then does ForceRun move to
				// LaunchingState.
				if (parentProduct.WorkItem.RequestToRun(parentProduct))
				{
					return ForceRun();
				}
				
				return CommandResult.Failure;
			}

			public CommandResult ForceRun()
			{
				ParentGame.SetCurrentState(this, new LaunchingState(ParentGame));
				return CommandResult.Success;
			}
			#endregion

			public override Command[] GetValidCommands()
			{
				return new List<Command>(new Command[]
				{
					new RequestLaunchCommand(this, SR.CommandLaunch),
					new RequestGetErrorInformation(this)
				}).ToArray();
			}
		}

		/// <summary>
		/// State for failures during install. Retry Install reuses RequestLaunch, and the install
		/// can also be cancelled through the work item.
		/// </summary>
		public class ErrorStateNeedsToFinishInstall : ErrorState, ICanCancelInstallState
		{
			public ErrorStateNeedsToFinishInstall(GameItem parent, Exception triggeringException, bool displayErrorImmediately)
				: base(parent, triggeringException, displayErrorImmediately)
			{
			}

			public override Command[] GetValidCommands()
			{
				List<Command> commands = new List<Command>();
				LauncherLanguage gameLanguage = GlobalizationUtilities.GetLauncherLanguage(LauncherConfigurationManager.CurrentUICulture);

				// We don't allow Retry Install till the UAC prompt is fixed
				if (gameLanguage != LauncherLanguage.ja)
				{
					commands.Add(new RequestLaunchCommand(this, SR.CommandRetryInstall));
				}

				commands.Add(new RequestGetErrorInformation(this));
				commands.Add(new RequestCancelInstallProductCommand(this));

				return commands.ToArray();
			}

			#region ICanCancelInstallState Members

			public CommandResult RequestCancel()
			{
				if (IsObsolete)
				{
					return CommandResult.CommandObsolete;
				}

				// Success or Failure follows the work item's answer; this method doesn't change
				// the state itself.
				if (ParentGame.WorkItem.RequestToCancelInstallation(ParentGame))
				{
					return CommandResult.Success;
				}
				
				return CommandResult.Failure;
			}
			#endregion
		}

		public partial class LaunchingState : GameItemState, ICanCancelLaunchState
		{
			#region Overrides

			/// <summary>
			/// Hides the base property with a typed GameItem view of the same parent.
			/// </summary>
			public new GameItem ParentStateMachine
			{
				get
				{
					return (GameItem)base.ParentStateMachine;
				}
			}
			#endregion DelegatedOverrides

			private bool m_bForceCheckUpdates;

			public LaunchingState(GameItem parent)
				: base(parent)
			{
			}

			public override String StateText
			{
				get
				{
					return SR.LaunchingStateText;
				}
			}

			public override GameItemState.Status StateStatus
			{
				get
				{
					return GameItemState.Status.Processing;
				}
			}

			public override Command[] GetValidCommands()
			{
				return new List<Command>(new Command[]
				{
					new RequestCancelLaunchCommand(this),
				}).ToArray();
			}

			/// <summary>
			/// With a valid run path and an installed game, this either logs in asynchronously for
			/// auth v3 or starts the process at once and reverts. An invalid run path re-checks the
			/// install directory and reverts without launching. Any exception becomes an error
			/// state, ErrorStatePatchable for patchable games.
			/// </summary>
			public override void Enter()
			{
				base.Enter();
				try
				{
					if (ParentGame.RunPathValid())
					{
						if (ParentGame.IsInstalled)
                        {
							// Cleared so that no auth data from an earlier launch carries over.
							m_authData = null;
							if (ParentGame.UsesAuthV3)
                            {
								// Returns immediately; FinishLogin starts the process once the
								// login finishes.
								StartLogin();
							}
							else
							{
								ShowEulaAndStartProcess();
								RevertState();
							}
                        }
					}
					else
					{
						ParentGame.VerifyCurrentInstallDirectory();
						RevertState();
					}
				}
                catch (Exception ex)
                {
                    if (ParentGame.IsPatchable)
                    {
                        ParentGame.SetCurrentState(this, new ErrorStatePatchable(ParentGame, ex, true));
                    }
                    else
                    {
                        ParentGame.SetCurrentState(this, new ErrorState(ParentGame, ex, true));
                    }
                }
			}

			private void StartLogin()
            {
				var serviceId = ParentGame.AuthData.ServiceId;
				
				// Runs PerformLogin through the delegate's BeginInvoke, with LoginComplete as the
				// callback.
				MethodInvoker mis = new MethodInvoker(PerformLogin);
				// The login runs on a thread-pool thread; LoginComplete posts its work back to the
				// context captured here.
				mis.BeginInvoke(LoginComplete, SynchronizationContext.Current);
			}

			/// <summary>
			/// Runs on the pool thread, waits two seconds and fills m_authData, which FinishLogin
			/// later passes to ShowEulaAndStartProcess.
			/// </summary>
			private void PerformLogin()
			{
				Thread.Sleep(2000);
                m_authData = new GameInstanceAuthData();
                m_authData.AccountId = "AccountId";
                m_authData.SubscriptionId = "SubscriptionId";
                m_authData.GameServer = new IPEndPoint(IPAddress.Parse("192.168.1.1"), 5555);
            }

			GameInstanceAuthData m_authData;

			protected void LoginComplete(IAsyncResult state)
            {
				// Null when StartLogin ran on a thread with no synchronization context;
				// FinishLogin then runs right here on the pool thread.
				SynchronizationContext context = state.AsyncState as SynchronizationContext;
				if (context != null)
				{
					context.Post(delegate { FinishLogin(state); }, null);
				}
				else
				{
					FinishLogin(state);
				}
			}

			private void FinishLogin(IAsyncResult state)
			{
				try
				{
					((MethodInvoker)((AsyncResult)state).AsyncDelegate).EndInvoke(state);
					// The EndInvoke call just above completes the asynchronous call and rethrows
					// anything PerformLogin threw, and the catch turns that into an error state.
					ShowEulaAndStartProcess(m_authData);
					RevertState();
				}
				catch (Exception ex)
				{
					if (ParentGame.IsPatchable)
					{
						ParentGame.SetCurrentState(this, new ErrorStatePatchable(ParentGame, ex, true));
					}
					else
					{
						ParentGame.SetCurrentState(this, new ErrorState(ParentGame, ex, true));
					}
				}
			}

			private void ShowEulaAndStartProcess()
			{
				// On the path without a login, the process starts with no auth data.
				ShowEulaAndStartProcess(null);
			}
			#region ICanCancelLaunchState Members

			public virtual CommandResult RequestCancel()
			{
				if (IsObsolete)
				{
					return CommandResult.CommandObsolete;
				}

				return ForceCancel();
			}

			private CommandResult ForceCancel()
			{
				if (IsObsolete)
				{
					return CommandResult.CommandObsolete;
				}
				
				// Cancelling just picks the next state through RevertState.
				RevertState();
				return CommandResult.Success;
			}
			#endregion

			void RevertState()
			{
				// Picks the state to move to after launching or cancelling, in priority order: a
				// forced update check when not patching, then pending incremental patches (back to
				// the download state, without applying after the download), then the patchable
				// ready state, then plain ready-to-play.
				if (m_bForceCheckUpdates && !ParentGame.IsPatching)
				{
					ParentGame.SetCurrentState(this,
						new ReadyToCheckForUpdatesState(ParentGame));
				}
				else if (ParentGame.IncrementalPatches != null)
				{
					ParentGame.SetCurrentState(this,
						new DownloadingIncrementalUpdateState(ParentGame, ParentGame.IncrementalPatches, false));
				}
				else if (ParentGame.IsPatchable)
				{
					ParentGame.SetCurrentState(this, new ReadyToPlayPatchableState(ParentGame));
				}
				else
				{
					ParentGame.SetCurrentState(this, new ReadyToPlayState(ParentGame));
				}
			}
		}
	}
}
