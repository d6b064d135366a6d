/*
 * Drives the dialog that explains why a game entered an error state and offers repair or a forced
 * launch. Once a game is assigned, the presenter subscribes to that game's state-change event and
 * rewrites the view's exception text and explanation on each change. When the view is disposed,
 * the subscription is dropped and the work item is terminated if it is still running.
 */
using Microsoft.Practices.CompositeUI;
using TALNOVIO.CABUtilities;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.StateMachine;
using TALNOVIO.Patcher;
using System;

namespace TALNOVIO.Launcher.WorkItems.ErrorInfo
{
    public class GameErrorPresenter : Presenter<GameErrorView, WorkItem>
    {
        private GameItem m_errorGame;
        /// <summary>
        /// Write-once: a second assignment of a non-null game throws, while assigning null while
        /// still unset changes nothing and subscribes nothing. The first real assignment hooks the
        /// state event and fills the view at once, so the view must already exist when this is set.
        /// </summary>
        public GameItem ErrorGame
        {
            get { return m_errorGame; }
            set
            {
                if (m_errorGame != null)
                {
                    throw new InvalidOperationException("ErrorGame can only be assigned to once.");
                }
                if (m_errorGame != value)
                {
                    m_errorGame = value;

                    m_errorGame.StateMachineStateChanged += new StateMachineStateChangedEventHandler(m_errorGame_StateMachineStateChanged);

                    RefreshErrorText();
                }
            }
        }

        public GameErrorPresenter(GameErrorView parentView, WorkItem workItem)
            :base(parentView, workItem)
        {
            parentView.Disposed += new EventHandler(View_Disposed);
        }

        #region Public Methods

        /// <summary>
        /// Returns true only when the game is repairable, is currently in the patchable error
        /// state, and that state answers the repair command with Success; any other state or result
        /// gives false.
        /// </summary>
        public bool RequestRepair()
        {
            if (ErrorGame.IsRepairable && ErrorGame.CurrentState is GameItem.ErrorStatePatchable)
            {
                CommandResult result = ((GameItem.ErrorStatePatchable)ErrorGame.CurrentState).RequestRepair();
                if (result == CommandResult.Success)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike RequestRepair, this does not check IsRepairable: any patchable error state may be
        /// asked to run the game anyway.
        /// </summary>
        public bool ForceLaunch()
        {
            if (ErrorGame.CurrentState is GameItem.ErrorStatePatchable)
            {
                CommandResult result = ((GameItem.ErrorStatePatchable)ErrorGame.CurrentState).RequestRun();
                if (result == CommandResult.Success)
                {
                    return true;
                }
            }
            return false;
        }

        public void Close()
        {
            WorkItem.Terminate();
        }

        #endregion

        #region Private Methods

        private void m_errorGame_StateMachineStateChanged(object sender, StateMachineStateChangedEventArgs args)
        {
            RefreshErrorText();
        }

        private void RefreshErrorText()
        {
            // Game states that are not error states leave the view's texts as they were.
            GameItem.ErrorState errorState = m_errorGame.CurrentGameState as GameItem.ErrorState;
            if (errorState != null)
            {
                string displayName;
                string errorText;
                LauncherErrorUtilities.GetFriendlyExceptionInfo(out displayName, out errorText, errorState.TriggeringException);

                View.ExceptionText = displayName;
                View.ErrorExplanation = GetErrorExplanation(errorState.TriggeringException);
            }
        }

        /// <summary>
        /// Starts from the general explanation naming the game and appends the repair hint only for
        /// a repairable game in a patchable or resumable error state whose exception is not a
        /// patch-server communication error. For example, a repairable game in a patchable state
        /// that failed with a plain IOException gets the hint, while the same game failing with a
        /// UserFriendlyException whose ErrorId is PatchServerCommunicationError does not.
        /// </summary>
        private string GetErrorExplanation(Exception exception)
        {
            string explanation = TALNOVIO.Launcher.Resources.SR.GameErrorInfoDialogExplanation(m_errorGame.DisplayName);
            if (ErrorGame.IsRepairable)
            {
                if (ErrorGame.CurrentState is GameItem.ErrorStatePatchable
                    || ErrorGame.CurrentState is GameItem.ResumableErrorState)
                {
                    UserFriendlyException userFriendlyException = exception as UserFriendlyException;
                    if (userFriendlyException == null
                        || userFriendlyException.ErrorId != ErrorTypeId.PatchServerCommunicationError)
                    {
                        explanation += " " + TALNOVIO.Launcher.Resources.SR.GameErrorRepairText;
                    }
                }
            }
            return explanation;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Unsubscribing stops the game, which outlives this dialog, from calling back into a
        /// disposed view; the status check avoids terminating a work item that Close or its owner
        /// has already terminated.
        /// </summary>
        private void View_Disposed(object sender, EventArgs e)
        {
            if (m_errorGame != null)
            {
                m_errorGame.StateMachineStateChanged -= new StateMachineStateChangedEventHandler(m_errorGame_StateMachineStateChanged);
            }
            if (WorkItem.Status != WorkItemStatus.Terminated)
            {
                WorkItem.Terminate();
            }
        }

        #endregion
    }
}
