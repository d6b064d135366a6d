using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;

using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using TALNOVIO.Patcher;
using TALNOVIO.Downloaders;
using TALNOVIO.Launcher.StateMachine;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.CABUtilities;

namespace TALNOVIO.Launcher
{
    /// <summary>
    /// A presenter class that ties a view to one game item: it follows the item's state machine
    /// and hands the view the commands that are valid in the current state.
    /// </summary>
    /// <typeparam name="TView">The type of view to interface with</typeparam>
    /// <typeparam name="TWorkItem">The structure of the work This object is a member of</typeparam>
    public class GameProgressPresenter<TView, TWorkItem> : Presenter<TView, TWorkItem> where TView : IGameProgressView where TWorkItem : WorkItem
    {
        /// <summary>
        /// The game item this presenter is watching; null until one is set.
        /// </summary>
        protected GameItem m_gameItem;

        public GameProgressPresenter(TView parentView, TWorkItem workItem) : this(parentView, workItem, null)
        {
        }

        public GameProgressPresenter(TView parentView, TWorkItem workItem, GameItem gameItem) : base(parentView, workItem)
        {
            GameItem = gameItem;
        }

        /// <summary>
        /// Setting another item moves the state and property handlers from the old item to the new
        /// one, then calls HandleGameItemChanged.
        /// </summary>
        public GameItem GameItem
        {
            get { return m_gameItem; }
            set
            {
                GameItem oldGame = m_gameItem;
                if (oldGame != value)
                {
                    if (oldGame != null)
                    {
                        oldGame.StateMachineStateChanged -= new StateMachineStateChangedEventHandler(GameItem_StateMachineStateChanged);
                        oldGame.PropertyChanged -= new PropertyChangedEventHandler(GameItem_PropertyChanged);
                    }

                    m_gameItem = value;

                    if (m_gameItem != null)
                    {
                        m_gameItem.StateMachineStateChanged += new StateMachineStateChangedEventHandler(GameItem_StateMachineStateChanged);
                        m_gameItem.PropertyChanged += new PropertyChangedEventHandler(GameItem_PropertyChanged);
                    }

                    HandleGameItemChanged(oldGame, m_gameItem);
                }
            }
        }

        /// <summary>
        /// Runs the command with this id among those offered now (the current state's and the
        /// game's own). An id no longer offered does nothing.
        /// </summary>
        public void ExecuteCommand(CommandId commandId)
        {
            if (m_gameItem == null)
            {
                return;
            }

            foreach (Command command in GetValidCommands(m_gameItem.CurrentGameState))
            {
                if (command.Id == commandId)
                {
                    command.Execute();
                    return;
                }
            }
        }

        /// <summary>
        /// Called when the current game item changes
        /// </summary>
        /// <param name="oldGame">The old game item</param>
        /// <param name="newGame">The new game item</param>
        protected virtual void HandleGameItemChanged(GameItem oldGame, GameItem newGame)
        {
            View.WatchedProgressNotifier = newGame;
            RefreshCommands();
        }

        /// <summary>
        /// Called when the current game's state machine changes state
        /// </summary>
        protected virtual void GameItem_StateMachineStateChanged(object sender, StateMachineStateChangedEventArgs args)
        {
            RefreshCommands();
        }

        /// <summary>
        /// Called when the current game item changes a property
        /// </summary>
        protected virtual void GameItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Gives the view the commands and status of the current state; with no item the view gets
        /// no commands.
        /// </summary>
        private void RefreshCommands()
        {
            if (m_gameItem == null)
            {
                View.SetValidCommands(null, string.Empty);
                View.SetStateStatus(GameItemState.Status.NoStatusSet);
            }
            else
            {
                GameItemState state = m_gameItem.CurrentGameState;
                View.SetValidCommands(GetValidCommands(state), state.StateText);
                View.SetStateStatus(state.StateStatus);
            }
        }

        /// <summary>
        /// The state's commands, then the ones that belong to the game whatever its state.
        /// </summary>
        private List<Command> GetValidCommands(GameItemState state)
        {
            List<Command> commands = new List<Command>(state.GetValidCommands());
            commands.Add(new RequestPropertiesCommand(m_gameItem));
            return commands;
        }
    }

    /// <summary>
    /// A presenter class that intelligently watches the progress of the game
    /// </summary>
    /// <typeparam name="TView">The type of view to interface with</typeparam>
    /// <typeparam name="TWorkItem">The structure of the work This object is a member of</typeparam>
    public class HumbleGameProgressPresenter<TView, TWorkItem> : GameProgressPresenter<TView, TWorkItem> where TView : IHumbleGameProgressView where TWorkItem : WorkItem
    {
        #region Properties

        /// <summary>
        /// The strongly typed View property that returns the control presenter's view
        /// </summary>
        public new TView View
        {
            get { return base.View; }
        }
        #endregion // Properties

        #region Events

        #region GameItemChanged

        /// <summary>
        /// Raised when a property of the current game item changes
        /// </summary>
        public event PropertyChangedEventHandler GameItemPropertyChanged;

        #endregion // GameItemChanged

        #endregion // Events

        #region Event Handlers

        /// <summary>
        /// Called when the current game item changes
        /// </summary>
        /// <param name="oldGame">The old game item</param>
        /// <param name="newGame">The new game item</param>
        protected override void HandleGameItemChanged(GameItem oldGame, GameItem newGame)
        {
            base.HandleGameItemChanged(oldGame, newGame);
            // The game item itself is the progress notifier. Swapping it moves the event
            // subscriptions and re-picks which operations to watch.
            WatchedProgressNotifier = newGame;
            RefreshOperationState();
        }

        #endregion // Event Handlers

        #region Methods

        /// <summary>
        /// Public constructor.  No operations run in the spawning state.
        /// </summary>
        /// <param name="parentView">The parent form that this control presenter will be shown in/as</param>
        /// <param name="workItem">The work item that contains this object</param>
        public HumbleGameProgressPresenter(TView parentView, TWorkItem workItem) : this(parentView, workItem, null)
        {
        }

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="parentView">The parent form that this control presenter will be shown in/as</param>
        /// <param name="workItem">The work item that contains this object</param>
        /// <param name="gameItem">The game item that this object is controlling</param>
        public HumbleGameProgressPresenter(TView parentView, TWorkItem workItem, GameItem gameItem) : base(parentView, workItem, gameItem)
        {
        }

        /// <summary>
        /// Called when the current game state = machine changes state
        /// </summary>
        /// <param name="sender">The game item</param>
        /// <param name="args">the state machine state changed event args</param>
        protected override void GameItem_StateMachineStateChanged(object sender, StateMachineStateChangedEventArgs args)
        {
            base.GameItem_StateMachineStateChanged(sender, args);
            RefreshOperationState();
        }

        /// <summary>
        /// Called when the current game item changes a property
        /// </summary>
        /// <param name="sender">Source of the event - the current game</param>
        /// <param name="e">The property changed event args</param>
        protected override void GameItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.GameItem_PropertyChanged(sender, e);
            switch (e.PropertyName)
            {
                case "LastUpdatedDate":
                    {
                        // The base class may already handle other properties. Only the
                        // last-updated date is copied to this view here. Every change is then
                        // forwarded to GameItemPropertyChanged listeners.
                        View.LastUpdatedDate = m_gameItem.LastUpdatedDate;
                        break;
                    }
            }

            if (GameItemPropertyChanged != null)
            {
                GameItemPropertyChanged(sender, e);
            }
        }
        #endregion // Methods

        #region Fields

        #region WatchedProgressNotifier

        IProgressNotifier m_watchedProgressNotifier = null;

        /// <summary>
        /// [synchronized] The object we are watching for progress events
        /// </summary>
        public IProgressNotifier WatchedProgressNotifier
        {
            get
            {
                // The watched fields are locked on the instance because notifier events may arrive
                // on worker threads, while the display work is marshalled to the UI thread in
                // RefreshOperationState.
                lock (this)
                {
                    return m_watchedProgressNotifier;
                }
            }
            set
            {
                lock (this)
                {
                    // Handlers are removed from the old notifier before the new one is attached,
                    // so a given notifier never holds duplicate subscriptions.
                    if (m_watchedProgressNotifier != value)
                    {

                        if (m_watchedProgressNotifier != null)
                        {
                            m_watchedProgressNotifier.OperationBegin -= new ProgressEventHandler(m_watchedProgressNotifier_OperationBegin);
                            m_watchedProgressNotifier.OperationEnd -= new ProgressEventHandler(m_watchedProgressNotifier_OperationEnd);
                            m_watchedProgressNotifier.OperationProgressChanged -= new ProgressEventHandler(m_watchedProgressNotifier_OperationProgressChanged);
                        }

                        m_watchedProgressNotifier = value;

                        if (m_watchedProgressNotifier != null)
                        {
                            m_watchedProgressNotifier.OperationBegin += new ProgressEventHandler(m_watchedProgressNotifier_OperationBegin);
                            m_watchedProgressNotifier.OperationEnd += new ProgressEventHandler(m_watchedProgressNotifier_OperationEnd);
                            m_watchedProgressNotifier.OperationProgressChanged += new ProgressEventHandler(m_watchedProgressNotifier_OperationProgressChanged);
                            // Picks from the notifier's current tail right away so that work
                            // already in progress is shown without waiting for the next
                            // OperationBegin.
                            PickOverallAndDetailedOperationsToWatch(m_watchedProgressNotifier.TailOperationProgress);
                        }
                        else
                        {
                            // Clear out the operation states we are watching and set the UI to
                            // display the default progress bar settings
                            WatchedOverallOperationState = null;
                            WatchedDetailOperationState = null;
                        }
                    }
                }
            }
        }
        #endregion // WatchedProgressNotifier

        #region WatchedOverallOperationState

        OperationState m_watchedOverallOperationState = null;

        /// <summary>
        /// [synchronized] The overall operation state object we are watching for progress
        /// </summary>
        protected OperationState WatchedOverallOperationState
        {
            get
            {
                lock (this)
                {
                    return m_watchedOverallOperationState;
                }
            }
            set
            {
                lock (this)
                {
                    if (m_watchedOverallOperationState != value)
                    {
                        m_watchedOverallOperationState = value;
                        RefreshOperationState();
                    }
                }
            }
        }
        #endregion // WatchedOverallOperationState

        #region WatchedDetailOperationState

        OperationState m_watchedDetailOperationState = null;

        /// <summary>
        /// [synchronized] The detailed operation state object we are watching for progress
        /// </summary>
        protected OperationState WatchedDetailOperationState
        {
            get
            {
                lock (this)
                {
                    return m_watchedDetailOperationState;
                }
            }
            set
            {
                lock (this)
                {
                    if (m_watchedDetailOperationState != value)
                    {
                        m_watchedDetailOperationState = value;
                        RefreshOperationState();
                    }
                }
            }
        }
        #endregion // WatchedDetailOperationState

        protected virtual void RefreshOperationState()
        {
            try
            {
                // Calls from a non-UI thread re-post this method through BeginInvoke and return
                // immediately. The actual work runs later on the UI thread.
                if (View.InvokeRequired)
                {
                    View.BeginInvoke((MethodInvoker)RefreshOperationState, null);
                }
                else
                {
                    // Starts from the values currently on screen, so any field the branches below
                    // leave untouched keeps its current value.
                    string      overallOperationStateText = View.OverallOperationStateText;
                    int         overallProgress = View.OverallProgress;
                    string      overallProgressText = View.OverallProgressText;
                    string      detailOperationStateText = View.DetailOperationStateText;
                    int         detailProgress = View.DetailProgress;
                    string      detailProgressText = View.DetailProgressText;

                    if (WatchedOverallOperationState == null)
                    {
                        // If we are not watching an operation state, set the UI to show
                        // static defaults
                        if (GameItem != null)
                        {
                            overallOperationStateText = GameItem.CurrentGameState.StateText;
                            if (GameItem.IncrementalPatches == null)
                            {
                                overallProgress = 0;
                                overallProgressText = string.Empty;
                            }
                            else
                            {
                                // With patches pending but nothing watched, the bar keeps its last
                                // value and only the text is rebuilt from it, for example 42
                                // becomes "42%".
                                overallProgressText = string.Format("{0}%", overallProgress);
                            }
                        }
                    }
                    else
                    {
                        ExtractDisplayInfo(WatchedOverallOperationState, out overallOperationStateText, out overallProgress, out overallProgressText);
                    }

                    //
                    // Detailed operation
                    //

                    if (WatchedDetailOperationState == null)
                    {
                        // If we are not watching an operation state, set the UI to show
                        // static defaults
                        detailOperationStateText = string.Empty;
                        detailProgress = 0;
                        detailProgressText = string.Empty;
                    }
                    else
                    {
                        ExtractDisplayInfo(WatchedDetailOperationState, out detailOperationStateText, out detailProgress, out detailProgressText);
                    }

                    View.OverallOperationStateText = overallOperationStateText;
                    View.OverallProgress = overallProgress;
                    View.OverallProgressText = overallProgressText;

                    // Views without a detail area never receive detail values.
                    if (View.SupportsDetailProgressDisplay)
                    {
                        View.DetailOperationStateText = detailOperationStateText;
                        View.DetailProgress = detailProgress;
                        View.DetailProgressText = detailProgressText;
                    }
                }
            }
            catch (ObjectDisposedException e)
            {
                Logger.LogAndSwallowException(e);
            }
        }

        private void ExtractDisplayInfo(OperationState operation, out string text, out int progress, out string progressText)
        {
            if (operation == null)
            {
                text = string.Empty;
                progress = 0;
                progressText = string.Empty;
                return;
            }

            switch (operation.OperationType)
            {
                //
                // Overall progress
                //

                case OperationType.OverallPatchProgress:
                    {
                        PatcherOverallPatchOperationState opState = (PatcherOverallPatchOperationState)operation;

                        // Check to see if we are installing instead of patching
                        if (m_gameItem != null && m_gameItem.IsInstalling)
                        {
                            text = SR.GameControlInstallingFormatString(m_gameItem.DisplayName);
                        }
                        else
                        {
                            // A local patch file (/ApplyPatch) comes without a target version.
                            text = SR.GameControlApplyingUpdateFormatString(Convert.ToString(opState.TargetVersion));
                        }

                        progress = opState.ProgressPercent;
                        progressText = SR.ProgressPercent(opState.ProgressPercent);
                        break;
                    }

                //
                // Overall progress for an item composed of multiple components
                // 

                case OperationType.MultipleComponentsPatchProcess:
                    {
                        MultipleComponentOverallPatchOperationState  opState = (MultipleComponentOverallPatchOperationState)operation;

                        text = SR.GameControlApplyingUpdateMultipleComponentsFormatString(opState.CurrentComponentName,
                                                                                          opState.IndexCurrentComponent + 1,
                                                                                          opState.NumComponents,
                                                                                          opState.CurrentComponentTargetVersion.ToString());
                        progress = opState.ProgressPercent;
                        progressText = SR.ProgressPercent(opState.ProgressPercent);
                        break;
                    }

                //
                // Overall progress, detailed mode
                //

                case OperationType.PatchProcess:
                    {
                        PatcherPatchProcessOperationState   opState = (PatcherPatchProcessOperationState)operation;

                        if (opState.IsRepair)
                        {
                            text = SR.GameControlApplyingRepairFormatString(opState.TargetVersion.ToString());
                        }
                        else
                        {
                            text = SR.GameControlApplyingUpdateWithFromFormatString(opState.FromVersion.ToString(),
                                                                                    opState.TargetVersion.ToString());
                        }

                        progress = opState.ProgressPercent;
                        progressText = SR.ProgressPercent(opState.ProgressPercent);
                        break;
                    }

                case OperationType.DelayProcess:
                    {
                        OperationState opState = operation;

                        // Uses GameItem without a null check, so a delay operation is expected to
                        // occur only while a game item is set.
                        text = SR.GameControlLaunchDelayText(GameItem.DisplayName);
                        progress = opState.ProgressPercent;
                        progressText = SR.ProgressPercent(opState.ProgressPercent);
                        break;
                    }

                case OperationType.OverallDownloadProgress:
                    {
                        DownloadOperationState  opState = (DownloadOperationState)operation;

                        DownloadOperationState.BITSDownloadStatus   status = DownloadOperationState.BITSDownloadStatus.None;
                        // The BITS status comes from the first individual download below this one.
                        // If there is none, the status stays None, which is treated like
                        // Transferring.
                        DownloadOperationState individualOperationState = operation.FindDescendentOfType(OperationType.IndividualDownloadProgress) as DownloadOperationState;
						if (individualOperationState != null) {
												
                            status = individualOperationState.CurrentStatus;
						}
                        // Converts bytes per second to KB per second with integer division, for
                        // example 5000 becomes 4. A missing average shows as 0.
                        long    kbps = (opState.AverageBytesPerSecond.HasValue ? opState.AverageBytesPerSecond.Value / 1024 : 0);

                        // Friendly version of Kb
                        double  amt = opState.BytesProcessed / (1024f * 1024f);
                        double  max = (opState.BytesTotal.HasValue ? opState.BytesTotal.Value / (1024f * 1024f) : 0f);

                        string  amtKb = SR.ProgressBarMBoutofMB(amt, max);

                        if (opState.SecondsRemaining.HasValue && (status == DownloadOperationState.BITSDownloadStatus.None || status == DownloadOperationState.BITSDownloadStatus.Transferring))
                        {
                            // Splits the seconds into minutes and seconds, for example 125 becomes
                            // 2 and 5. An estimate is shown only while the transfer is actually
                            // moving.
                            text = SR.GameControlDownloadingFormatString(amtKb, (int)Math.Floor(opState.SecondsRemaining.Value / 60.0), (int)opState.SecondsRemaining.Value % 60);
                        }
                        else
                        {
                            text = SR.GameControlDownloadingFormatStringUnknownTime(amtKb, kbps);
                        }

                        // The speed is shown only while transferring. Otherwise the progress text
                        // names the stall reason, and a suspended job reads the same as a
                        // transient error.
                        if (kbps != 0 && (status == DownloadOperationState.BITSDownloadStatus.None || status == DownloadOperationState.BITSDownloadStatus.Transferring))
                        {
                            progressText = SR.ProgressBarKbps(kbps);
                        }
                        else
                        {
                            switch (status)
                            {
                                case DownloadOperationState.BITSDownloadStatus.TransientError:
                                    {
                                        progressText = SR.ProgressBarTransientError;
                                        break;
                                    }

                                case DownloadOperationState.BITSDownloadStatus.Queued:
                                case DownloadOperationState.BITSDownloadStatus.Connecting:
                                    {
                                        progressText = SR.ProgressBarConnecting;
                                        break;
                                    }

                                case DownloadOperationState.BITSDownloadStatus.Suspended:
                                    {
                                        progressText = SR.ProgressBarTransientError;
                                        break;
                                    }

                                default:
                                    {
                                        progressText = SR.ProgressPercent(opState.ProgressPercent);
                                        break;
                                    }
                            }
                        }

                        progress = opState.ProgressPercent;
                        break;
                    }

                #region FileProcess-related progress

                //
                // Detailed progress
                // 

                case OperationType.VerifyFile:
                    {
                        OperationState opState = operation;
                        DownloadOperationState overallDownload = opState.FindAncestorOfType(OperationType.OverallDownloadProgress) as DownloadOperationState;
                        if (overallDownload != null)
                        {
                            // Shows a 1-based file position, for example with 3 files processed
                            // out of 10 it reads file 4 of 10.
                            text = SR.ProgressBarFileoutofFile(overallDownload.FilesProcessed + 1, overallDownload.FilesTotal, opState.OperationName);
                        }
                        else
                        {
                            text = opState.OperationName;
                        }
                        progress = opState.ProgressPercent;
                        progressText = SR.ProgressPercent(opState.ProgressPercent);
                        break;
                    }

                #region FileProcess

                case OperationType.FileProcess:
                    {
                        PatcherFileProcessOperationState    opState = (PatcherFileProcessOperationState)operation;

                        // NOTE: This name may be something like "acquiring component"
                        text = opState.OperationName;
                        progress = opState.ProgressPercent;
                        progressText = SR.ProgressPercent(opState.ProgressPercent);
                        break;
                    }

                #endregion // FileProcess

                #region IndividualDownloadProgress

                case OperationType.IndividualDownloadProgress:
                    {
                        DownloadOperationState  opState = (DownloadOperationState)operation;

                        progressText = SR.ProgressPercent(opState.ProgressPercent);
                        // Assumes the parent is a DownloadOperationState. Any other parent would
                        // make the cast throw.
                        text = SR.ProgressBarFileoutofFile(((DownloadOperationState)opState.ParentOperation).FilesProcessed + 1,
                                                                   ((DownloadOperationState)opState.ParentOperation).FilesTotal,
                                                                   opState.FileName);
                        progress = opState.ProgressPercent;
						break;
                    }

                #endregion // IndividualDownloadProgress

                #region DirectoryCopy

                case OperationType.DirectoryCopy:
                    {
                        ThroughputOperationState    opState = (ThroughputOperationState)operation;

                        long kbps = (opState.AverageBytesPerSecond.HasValue ? opState.AverageBytesPerSecond.Value / 1024 : 0);
                        progressText = SR.ProgressBarKbps(kbps);

                        text = null;
                        // Copying wording differs depending on whether the watched notifier is a
                        // state machine.
                        IStateMachine  sm = WatchedProgressNotifier as IStateMachine;
                        if (sm != null)
                        {
                            if (opState.SecondsRemaining.HasValue)
                            {
                                text = SR.GameControlCopyingSourceDirectoryFormatString((int)Math.Floor(opState.SecondsRemaining.Value / 60.0), (int)opState.SecondsRemaining.Value % 60, kbps);
                            }
                            else
                            {
                                text = SR.GameControlCopyingSourceDirectoryFormatStringUnknownTime(kbps);
                            }
                        }
                        else
                        {
                            if (opState.SecondsRemaining.HasValue)
                            {
                                text = SR.GameControlCopyingDirectoryFormatString((int)Math.Floor(opState.SecondsRemaining.Value / 60.0), (int)opState.SecondsRemaining.Value % 60, kbps);
                            }
                            else
                            {
                                text = SR.GameControlCopyingDirectoryFormatStringUnknownTime(kbps);
                            }
                        }

                        progress = opState.ProgressPercent;
                        break;
                    }

                #endregion // DirectoryCopy

                default:
                    {
                        OperationState   opState = operation;

                        text = opState.OperationName;
                        progress = opState.ProgressPercent;
                        progressText = SR.ProgressPercent(opState.ProgressPercent);
                        break;
                    }
            }
        }
        #endregion // FileProcess

        #region Progress notifier event handlers

        /// <summary>
        /// Called when one of the operations we are tracking changes progress
        /// </summary>
        /// <param name="sender">The object that this handler is registered to</param>
        /// <param name="args">Event arguments</param>
        private void m_watchedProgressNotifier_OperationProgressChanged(object sender, ProgressEventArgs args)
        {
            // Progress from operations that are not being watched is ignored so the UI is not
            // redrawn for every step in the chain.
            if (args.Progress == WatchedOverallOperationState ||
                args.Progress == WatchedDetailOperationState)
            {
                RefreshOperationState();
            }
        }

        /// <summary>
        /// Called when an operation completes.  This is here to reset the operation states we are watching.
        /// </summary>
        /// <param name="sender">The progress notifier that raised the event</param>
        /// <param name="args">Event arguments</param>
        private void m_watchedProgressNotifier_OperationEnd(object sender, ProgressEventArgs args)
        {
            // When a watched operation ends, the picker runs again from its parent, so the display
            // moves up to whatever is still running. The parent of a head operation is null, which
            // clears both slots.
            if (args.Progress == WatchedDetailOperationState ||
                args.Progress == WatchedOverallOperationState)
            {
                // The top-most operation that just completed is given in the proegress args
                // Trick the picker into considering what other operations should now be watched
                // by passing it the parent operation of the one that just completed.
                OperationState  opState = args.Progress.ParentOperation;
                PickOverallAndDetailedOperationsToWatch(opState);
            }
        }

        protected enum SearchDirection
        {
            Up,
            DownFromHead
        }

        /// <summary>
        /// Chooses which operations in the chain to show: a detail operation searched up from the
        /// given node and an overall one searched down from the head. A null start clears both,
        /// which resets the view to its static defaults.
        /// </summary>
        private void PickOverallAndDetailedOperationsToWatch(OperationState bottomMostState)
        {
            // If we are not watching any operation states
            // find something to watch so that we can give an update to the UI and
            // replace the static progress bar.
            OperationState  targetOverallOperation = null;
            OperationState  targetDetailOperation = null;

            if (bottomMostState != null)
            {
                if (View.SupportsDetailProgressDisplay)
                {
                    // Search up from the start node for a suitable Detailed state
                    targetDetailOperation = SearchForSuitableDetailOperation(bottomMostState, SearchDirection.Up);
                    if (targetDetailOperation != null)
                    {
                        // An overall download is itself an overall-style operation, so it moves to
                        // the overall slot and the detail slot stays empty rather than showing the
                        // same operation twice.
                        if (targetDetailOperation.OperationType == OperationType.OverallDownloadProgress)
                        {
                            targetOverallOperation = targetDetailOperation;
                            targetDetailOperation = null;
                        }
                        else
                        {
                            // Search down from the head towards that node for a suitable Overall state
                            // May hit the head in the process
                            targetOverallOperation = SearchForSuitableOverallOperation(targetDetailOperation.ParentOperation, SearchDirection.DownFromHead);
                        }
                    }
                    else
                    {
                        // Search down from the head towards the start node for a suitable overall state
                        // May hit the head as the target node
                        targetOverallOperation = SearchForSuitableOverallOperation(bottomMostState, SearchDirection.DownFromHead);
                    }
                }
                else
                {
                    // Search up from the current node for a suitable overall state
                    targetOverallOperation = SearchForSuitableOverallOperation(bottomMostState, SearchDirection.Up);
                }

                // An operation is never shown only as detail. If no overall operation was found,
                // the detail one is promoted so the main progress bar still moves.
                if (targetDetailOperation != null && targetOverallOperation == null)
                {
                    targetOverallOperation = targetDetailOperation;
                    targetDetailOperation = null;
                }
            }

            // Each setter refreshes the view when its value changes, so a swap of both operations
            // can refresh twice, once with the old detail operation still in place.
            WatchedOverallOperationState = targetOverallOperation;
            WatchedDetailOperationState = targetDetailOperation;
        }

        protected OperationState SearchForSuitableDetailOperation(OperationState operation, SearchDirection direction)
        {
            return SearchForSuitableOperation(operation, direction, true);
        }

        protected OperationState SearchForSuitableOverallOperation(OperationState operation, SearchDirection direction)
        {
            return SearchForSuitableOperation(operation, direction, false);
        }

        protected OperationState SearchForSuitableOperation(OperationState operation, SearchDirection direction, bool isDetailOperation)
        {
            OperationState targetOperation = null;
            if (operation == null)
            {
                return null;
            }

            switch (direction)
            {
                case SearchDirection.DownFromHead:
                    {
                        targetOperation = operation.GetHeadOperation();
                        if (isDetailOperation)
                        {
                            // Walks from the head toward the start node. Reaching
                            // operation.ChildOperation means every node up to and including the
                            // start node was rejected. That sentinel is cleared to null further
                            // down.
                            while (targetOperation != operation.ChildOperation && !IsSuitableDetailOperationType(targetOperation))
                            {
                                targetOperation = targetOperation.ChildOperation;
                            }
                        }
                        else
                        {
                            while (targetOperation != operation.ChildOperation && !IsSuitableOverallOperationType(targetOperation))
                            {
                                targetOperation = targetOperation.ChildOperation;
                            }

                            if (targetOperation != operation.ChildOperation)
                            {
                                // A patch wrapper that has an overall download below it (and above
                                // the start node) gives way to that download, so while files are
                                // still downloading the download is shown instead of the patch. If
                                // there is no such download, the wrapper saved in maybeOperation
                                // is kept.
                                if (targetOperation.OperationType == OperationType.OverallPatchProgress ||
                                    targetOperation.OperationType == OperationType.MultipleComponentsPatchProcess)
                                {
                                    OperationState  maybeOperation = targetOperation;

                                    while (targetOperation != operation.ChildOperation && targetOperation.OperationType != OperationType.OverallDownloadProgress)
                                    {
                                        targetOperation = targetOperation.ChildOperation;
                                    }

                                    if (targetOperation == operation.ChildOperation || targetOperation.OperationType != OperationType.OverallDownloadProgress)
                                    {
                                        targetOperation = maybeOperation;
                                    }
                                }
                            }
                        }

                        // Could not find anything suitable@
                        if (targetOperation == operation.ChildOperation)
                        {
                            targetOperation = null;
                        }
                        break;
                    }

                case SearchDirection.Up:
                    {
                        // Walks toward the head and returns null if no ancestor qualifies. The
                        // start node itself is tested first.
                        targetOperation = operation;
                        if (isDetailOperation)
                        {
                            while (targetOperation != null && !IsSuitableDetailOperationType(targetOperation))
                            {
                                targetOperation = targetOperation.ParentOperation;
                            }
                        }
                        else
                        {
                            while (targetOperation != null && !IsSuitableOverallOperationType(targetOperation))
                            {
                                targetOperation = targetOperation.ParentOperation;
                            }
                        }
                        break;
                    }

                default:
                    {
                        throw new Exception("Unknown direction");
                    }
            }

            return targetOperation;
        }

        /// <summary>
        /// Determines if this type of operation showcases an overall sense of how the process with proceeded
        /// </summary>
        /// <param name="state">The operation we are considering as an possible candidate to display</param>
        /// <returns>true if the operation type is one that does a good job at showcasing the overall status of the operation.  false if it shows too much detail</returns>
        private bool IsSuitableOverallOperationType(OperationState state)
        {
            // A non-repair PatchProcess drops through to false, so an ordinary patch pass is shown
            // only as detail. A repair pass counts as overall progress.
            switch (state.OperationType)
            {
                case OperationType.PatchProcess:
                    {
                        PatcherPatchProcessOperationState   ps = (PatcherPatchProcessOperationState)state;
                        if (ps.IsRepair)
                        {
                            return true;
                        }
                        break;
                    }

                case OperationType.OverallPatchProgress:
                case OperationType.MultipleComponentsPatchProcess:
                case OperationType.DelayProcess:
                case OperationType.OverallDownloadProgress:
                case OperationType.RollingBackPatchProgress:
                case OperationType.DirectoryCopy:
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsSuitableDetailOperationType(OperationState state)
        {
            // Any typed operation can be shown as detail. Only Unknown nodes are skipped, so the
            // search moves past them toward the parent.
            return state.OperationType != OperationType.Unknown;
        }

        /// <summary>
        /// Called when a new operation begins
        /// </summary>
        /// <param name="sender">The object that this handler is registered to</param>
        /// <param name="args">Event arguments</param>
        private void m_watchedProgressNotifier_OperationBegin(object sender, ProgressEventArgs args)
        {
            // Every newly started operation becomes the new bottom of the search, so the display
            // follows the most recently started work.
            PickOverallAndDetailedOperationsToWatch(args.Progress);
        }

        #endregion // Progress notifier event handlers

        /// <summary>
        /// Blanks every field and then redraws from the watched state, so fields with no watched
        /// value end up at the static defaults.
        /// </summary>
        private void ResetView()
        {
            View.OverallProgress = 0;
            View.OverallOperationStateText = string.Empty;
            View.OverallProgressText = string.Empty;
            View.DetailProgress = 0;
            View.DetailOperationStateText = string.Empty;
            View.DetailProgressText = string.Empty;
            RefreshOperationState();
        }
        #endregion // Fields
    }
}
