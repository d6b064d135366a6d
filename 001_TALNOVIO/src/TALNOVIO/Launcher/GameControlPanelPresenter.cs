/*
 * Sets only the one-line status text of a game control panel, leaving progress bars and detail
 * fields untouched, by overriding the inherited refresh. The base presenter calls
 * RefreshOperationState when the watched notifier, the watched overall or detail operation state,
 * or the game's state machine changes. Calls made off the view's thread are re-queued onto it. The
 * text is taken from the game state when no overall operation is watched, from an installing
 * message while the game installs, and otherwise from a message chosen by operation type.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;

using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using TALNOVIO.Patcher;
using TALNOVIO.Launcher.StateMachine;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher
{
    /// <summary>
    /// A presenter class that intelligently watches the progress of the game
    /// </summary>
    /// <typeparam name="TView">The type of view to interface with</typeparam>
    /// <typeparam name="TWorkItem">The structure of the work This object is a member of</typeparam>
    public class GameControlPanelPresenter<TView, TWorkItem> : HumbleGameProgressPresenter<TView, TWorkItem> where TView : IHumbleGameProgressView where TWorkItem : WorkItem
    {
        /// <summary>
        /// Public constructor.  No operations run in the spawning state.
        /// </summary>
        /// <param name="parentView">The parent form that this control presenter will be shown in/as</param>
        /// <param name="workItem">The work item that contains this object</param>
        public GameControlPanelPresenter(TView parentView, TWorkItem workItem) : this(parentView, workItem, null)
        {
        }

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="parentView">The parent form that this control presenter will be shown in/as</param>
        /// <param name="workItem">The work item that contains this object</param>
        /// <param name="gameItem">The game item that this object is controlling</param>
        public GameControlPanelPresenter(TView parentView, TWorkItem workItem, GameItem gameItem) : base(parentView, workItem, gameItem)
        {
        }

        protected override void RefreshOperationState()
        {
            // Progress events can arrive after the view has closed, and touching a disposed
            // control throws ObjectDisposedException. The catch below logs and swallows it, so the
            // exception never reaches the caller.
            try
            {
                if (View.InvokeRequired)
                {
                    // WinForms controls may only be touched from the thread that owns them.
                    // BeginInvoke queues this same method on that thread and returns at once. The
                    // queued call re-reads the watched states when it runs, so it shows whatever
                    // is current then.
                    View.BeginInvoke((MethodInvoker)RefreshOperationState, null);
                }
                else
                {
                    //
                    // Overall operation
                    //

                    string  overallOperationStateText = View.OverallOperationStateText;
                    // The text starts as what the view already shows, so any branch below that
                    // assigns nothing leaves the display unchanged. With no overall operation
                    // watched, the game state's text is used; if there is no game item either,
                    // nothing changes.
                    if (WatchedOverallOperationState == null)
                    {
                        // If we are not watching an operation state, set the UI to show
                        // static defaults
                        if (GameItem != null)
                        {
                            overallOperationStateText = GameItem.CurrentGameState.StateText;
                        }
                    }
                    else
                    {
                        // Check to see if we are installing instead of patching
                        if (GameItem != null && GameItem.IsInstalling)
                        {
                            // Installing takes precedence over every operation type: while
                            // IsInstalling is true, the generic installing text is shown whatever
                            // operation is being watched.
                            overallOperationStateText = SR.GameControlInstallingText;
                        }
                        else
                        {
                            switch (WatchedOverallOperationState.OperationType)
                            {
                                // The picker can make one of these the overall state when it found
                                // a detail state but no overall-suitable one. For these types the
                                // panel leaves the current text as it is.
                                case OperationType.FileProcess:
                                case OperationType.IndividualDownloadProgress:
                                case OperationType.OverallFileExtractionProgress:
                                case OperationType.IndividualFileExtractionProgress:
                                    {
                                        // None of these operations are "overall".  Leave the text alone
                                        // (Doesn't really matter since we are only watching overall op states)
                                        break;
                                    }

                                case OperationType.OverallPatchProgress:
                                    {
                                        // The cast relies on each OperationType value being raised
                                        // by its matching state class. A mismatch throws
                                        // InvalidCastException, which this method does not catch.
                                        PatcherOverallPatchOperationState   opState = (PatcherOverallPatchOperationState)WatchedOverallOperationState;
                                        overallOperationStateText = SR.GameControlApplyingUpdateFormatString(opState.TargetVersion.ToString());
                                        break;
                                    }

                                case OperationType.PatchProcess:
                                    {
                                        PatcherPatchProcessOperationState   opState = (PatcherPatchProcessOperationState)WatchedOverallOperationState;
                                        // Only a repair gets its own message here; an ordinary
                                        // patch step keeps the text already on the view.
                                        if (opState.IsRepair)
                                        {
                                            overallOperationStateText = SR.GameControlApplyingRepairFormatString(opState.TargetVersion.ToString());
                                        }
                                        break;
                                    }

                                case OperationType.RollingBackPatchProgress:
                                    {
                                        overallOperationStateText = SR.RollingBackPatch;
                                        break;
                                    }

                                case OperationType.OverallDownloadProgress:
                                    {
                                        // IsShowingDetails chooses between two download wordings.
                                        // Neither includes sizes or a time estimate, unlike the
                                        // base class's download text.
                                        if (GameItem.IsShowingDetails)
                                        {
                                            overallOperationStateText = SR.GameControlDownloadingNoTime;
                                        }
                                        else
                                        {
                                            overallOperationStateText = SR.GameControlDownloadingTrickle;
                                        }
                                        break;
                                    }

                                case OperationType.DelayProcess:
                                    {
                                        overallOperationStateText = SR.GameControlLaunchDelayText(GameItem.DisplayName);
                                        break;
                                    }

                                case OperationType.DirectoryCopy    :
                                    {
                                        ThroughputOperationState    opState = (ThroughputOperationState)WatchedOverallOperationState;
                                        // Bytes are turned into whole kilobytes per second by
                                        // integer division: 3,145,728 bytes/s gives 3072. With no
                                        // average yet, the value is 0.
                                        long    kbps = (opState.AverageBytesPerSecond.HasValue ? opState.AverageBytesPerSecond.Value / 1024 : 0);

                                        // A watched notifier that is also a state machine gets the
                                        // source-directory wording; any other notifier gets the
                                        // plain directory wording.
                                        IStateMachine  sm = WatchedProgressNotifier as IStateMachine;
                                        if (sm != null)
                                        {
                                            if (opState.SecondsRemaining.HasValue)
                                            {
                                                // Remaining seconds are split into minutes and
                                                // seconds: 125 gives floor(125/60.0) = 2 and 125 %
                                                // 60 = 5, shown as 2 minutes 5 seconds.
                                                overallOperationStateText = SR.GameControlCopyingSourceDirectoryFormatString((int)Math.Floor(opState.SecondsRemaining.Value / 60.0), (int)opState.SecondsRemaining.Value % 60, kbps);
                                            }
                                            else
                                            {
                                                overallOperationStateText = SR.GameControlCopyingSourceDirectoryFormatStringUnknownTime(kbps);
                                            }
                                        }
                                        else
                                        {
                                            if (opState.SecondsRemaining.HasValue)
                                            {
                                                overallOperationStateText = SR.GameControlCopyingDirectoryFormatString((int)Math.Floor(opState.SecondsRemaining.Value / 60.0), (int)opState.SecondsRemaining.Value % 60, kbps);
                                            }
                                            else
                                            {
                                                overallOperationStateText = SR.GameControlCopyingDirectoryFormatStringUnknownTime(kbps);
                                            }
                                        }

                                        break;
                                    }
                            }
                        }
                    }

                    // The text is written back even when unchanged. Only this field is set, so
                    // progress values and detail fields keep whatever was last written to them.
                    View.OverallOperationStateText = overallOperationStateText;
                }
            }
            catch (ObjectDisposedException e)
            {
                Logger.LogAndSwallowException(e);
            }
        }
    }
}
