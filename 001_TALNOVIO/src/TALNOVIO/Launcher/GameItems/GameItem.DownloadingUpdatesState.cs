/*
 * Runs the download of a fixed list of update patches through the game's shared patcher and turns
 * the patcher's outcome into the next state. Enter captures the patcher, mirrors its progress onto
 * the game, attaches handlers and only then starts the download. Per-file begin and end events
 * feed the metrics logger, and the last file name seen is kept for the pause, error and end
 * entries. Patcher_Completed chooses the successor: the paused state on cancel, a resumable error
 * on failure, or applying or ready-to-apply updates on success, depending on the flag given at
 * construction. Pausing only cancels the patcher and relies on that completion handler to switch
 * state.
 */
using System;
using System.Collections.Generic;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.GameItems
{
    public partial class GameItem
    {
        /// <summary>
        /// The state where the Launcher is downloading update patches to install on top of the GameItem.
        /// <para>Not yet applying patches to the launch directory.</para>
        /// </summary>
        public class DownloadingUpdatesState : LaunchableState
        {
            /// <summary>
            /// This array is kept whole and passed to whichever state follows, so the pause and
            /// error paths can restart with the same list.
            /// </summary>
            DownloadablePatchApplicationInfo[] m_patchesToDownload;
            /// <summary>
            /// Chosen at construction. True goes straight to ApplyingUpdatesState after a
            /// successful download, and false stops in ReadyToApplyUpdatesState.
            /// </summary>
            bool m_applyPatchesAfterDownload;

            /// <summary>
            /// Captured in Enter. It is later compared with ParentGame.Patcher to tell whether a
            /// completion belongs to the patcher this state started.
            /// </summary>
            IPatcher m_patcher;

            /// <summary>
            /// Holds only the file name part of the path. It keeps the previous name until the next
            /// individual download begins.
            /// </summary>
            string m_lastPatchDownloaded; // Used to mark what was the last patch downloaded for the metrics.

            public DownloadingUpdatesState(GameItem parent,
                DownloadablePatchApplicationInfo[] patchesToDownload, bool startApplicationAfterDownload)
                : base(parent)
            {
                m_patchesToDownload = patchesToDownload;
                m_applyPatchesAfterDownload = startApplicationAfterDownload;
            }

            #region overrides to GameItemState impl and new properties

            public override Status StateStatus
            {
                get { return Status.Processing; }
            }

            public override string StateText
            {
                get { return SR.GameControlDownloadingNoTime; }
            }

            #endregion

            public override Command[] GetValidCommands()
            {
                return new List<Command>
                {
                    GetLaunchCommand(SR.CommandUpdate),
                    new RequestPauseDownloadUpdatesCommand(this)
                }.ToArray();
            }

            public override void Enter()
            {
                base.Enter();

                // The patcher must be captured before any handler runs, because every handler and
                // ForcePause read this field.
                m_patcher = this.ParentGame.Patcher;
                ParentGame.MirroredProgressNotifier = m_patcher;
                ParentGame.WorkItem.MetricsLogger.DownloadingUpdatesStarted(ParentGame.ID);     // Logging initial load time.


                // Handlers are attached before BeginDownloadPatches, so events raised once the
                // download starts reach them.
                m_patcher.Completed += Patcher_Completed;

                // For individual File downloads, contains more details
                m_patcher.OperationBegin+=new ProgressEventHandler(m_patcher_OperationBegin);
                m_patcher.OperationEnd += new ProgressEventHandler(m_patcher_OperationEnd);
                
                m_patcher.BeginDownloadPatches(m_patchesToDownload);
            }
            /// <summary>
            /// Deals with the log event for Metrics when a specific file has completed downloading.
            /// </summary>
            private void m_patcher_OperationEnd(object sender, ProgressEventArgs args)
            {
                // Only individual file downloads are logged. Other operation types raised through
                // the same event are ignored.
                if (args.Progress.OperationType == OperationType.IndividualDownloadProgress)
                {
                    var downloadProgress = args.Progress as Downloaders.DownloadOperationState;
                    if (downloadProgress != null)
                    {
                        // Uses the name recorded by the matching begin event, so the end entry
                        // names the same file.
                        ParentGame.WorkItem.MetricsLogger.DownloadUpdateEnd(ParentGame.ID, m_lastPatchDownloaded);
                    }
                }
            }
            void m_patcher_OperationBegin(object sender, ProgressEventArgs args)
            {
                if (args.Progress.OperationType == OperationType.IndividualDownloadProgress)
                {
                    var downloadProgress = args.Progress as Downloaders.DownloadOperationState;
                    if (downloadProgress != null)
                    {
                        // Only the last part of the path is stored, so a full path is reduced to
                        // its file name.
                        m_lastPatchDownloaded = PathUtilities.GetLastPartOfPath(downloadProgress.FileName);
                        ParentGame.WorkItem.MetricsLogger.DownloadUpdateBegin(ParentGame.ID, m_lastPatchDownloaded);
                    }
                }
            }


            void Patcher_Completed(object sender, AsyncOperationCompletedEventArgs args)
            {
                try
                {
                    // Detached first so that later completions from the same patcher do not reach
                    // this state. Any exception from the removal is ignored.
                    m_patcher.Completed -= Patcher_Completed;
                }
                catch (Exception)
                {
                }

                // For some reason there appears to be a bug where a patcher finishes after running through.
                // Since the ParentGame.Patcher is per product, we only act if this instance is the form actual patcher for this
                // game.  Otherwise, we were already done with it, quick kill it.
                if (m_patcher == ParentGame.Patcher)
                {
                    // When raised off the UI thread, the handler runs itself again through Invoke
                    // with the same arguments. The second pass repeats the detach, which does
                    // nothing once the handler is gone.
                    if (InvokeRequired)
                    {
                        Invoke(new Patcher_CompletedDelegate(Patcher_Completed), new object[] { sender, args });
                    }
                    else
                    {
                        try
                        {
                            // A cancellation, such as the one ForcePause requests, is logged as a
                            // pause. It leads to the paused state holding the same patch list.
                            if (args.Cancelled)
                            {
                                ParentGame.WorkItem.MetricsLogger.DownloadUpdatePaused(ParentGame.ID, m_lastPatchDownloaded);
                                ParentGame.SetCurrentState(this,
                                    new DownloadingUpdatesPausedState(ParentGame, m_patchesToDownload));
                            }
                            else if (args.Error != null)
                            {
                                // The patcher's own error object is carried into the error state,
                                // with the same flag value used for failures during the transition
                                // below.
                                ParentStateMachine.WorkItem.MetricsLogger.DownloadUpdateError(ParentGame.ID, m_lastPatchDownloaded);
                                ParentGame.SetCurrentState(this,
                                    new ResumableErrorState(ParentGame, args.Error, true));
                            }
                            else
                            {
                                ParentGame.WorkItem.MetricsLogger.DownloadingUpdatesFinished(ParentGame.ID);
                                if (m_applyPatchesAfterDownload)
                                {

                                    ParentGame.SetCurrentState(
                                        this,
                                        new ApplyingUpdatesState(
                                            ParentGame,
                                            m_patchesToDownload));

                                }
                                else
                                {
                                    ParentGame.SetCurrentState(
                                        this,
                                        new ReadyToApplyUpdatesState(ParentGame, m_patchesToDownload));
                                }
                            }
                        }
                        catch (OperationCanceledException)
                        {
                            // An OperationCanceledException thrown while switching state is
                            // treated like a cancelled download and leads to the paused state.
                            ParentGame.SetCurrentState(this,
                                new DownloadingUpdatesPausedState(ParentGame, m_patchesToDownload));
                        }
                        catch (Exception e)
                        {
                            // Any other exception thrown during the transition ends in a resumable
                            // error state instead of escaping the event handler.
                            ParentGame.SetCurrentState(this,
                                new ResumableErrorState(ParentGame, e, true));
                        }
                    }
                }
            }

            public override void Exit()
            {
                base.Exit();
                // Only the begin and end handlers are removed here. Completed is detached by
                // Patcher_Completed itself.
                m_patcher.OperationBegin -= m_patcher_OperationBegin;
                m_patcher.OperationEnd -= m_patcher_OperationEnd;
                // Stops mirroring the patcher's progress onto the game once this state is left.
                ParentGame.MirroredProgressNotifier = null;
            }

            #region IHavePausableOperation impl

            /// <summary>
            /// Unlike resuming, pausing does not ask the work item for permission.
            /// </summary>
            public CommandResult RequestPause()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else
                {
                    return ForcePause();
                }
            }

            public CommandResult ForcePause()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else
                {
                    m_patcher.Cancel(); // the Patcher_Completed handler takes care of the state transition.
                    return CommandResult.Success;
                }
            }

            #endregion

            /// <summary>
            /// This signature is used to marshal Patcher_Completed back onto the UI thread through
            /// Invoke.
            /// </summary>
            private delegate void Patcher_CompletedDelegate(object sender, AsyncOperationCompletedEventArgs args);

        }
    }
}
