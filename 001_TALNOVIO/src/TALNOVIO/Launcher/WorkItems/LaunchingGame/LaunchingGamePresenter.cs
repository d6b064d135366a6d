using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using TALNOVIO.CABUtilities;
using TALNOVIO.Logging;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.WorkItems;
using TALNOVIO.Launcher.WorkItems.LaunchingGame;
using Patcher = TALNOVIO.Patcher;
using TALNOVIO.Utilities;
using Constants = TALNOVIO.Launcher.Constants;

namespace TALNOVIO.Launcher.WorkItems.LaunchingGame
{
    /// <summary>
    /// The presenter class for the LaunchingGameView.
    /// </summary>
	public class LaunchingGamePresenter : HumbleGameProgressPresenter<LaunchingGameView, LaunchingGameWorkItem>
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of LaunchingGamePresenter
        /// </summary>
		/// <param name="parentView">
		/// The view with which we will be working.
		/// </param>
		/// <param name="workItem">
		/// The work item to which this class belongs.
		/// </param>
		public LaunchingGamePresenter(LaunchingGameView parentView, LaunchingGameWorkItem workItem) : this(parentView, workItem, null)
		{
        }

		/// <summary>
		/// Creates a new instance of LaunchingGamePresenter
		/// </summary>
		/// <param name="parentView">
		/// The view with which we will be working.
		/// </param>
		/// <param name="workItem">
		/// The work item to which this class belongs.
		/// </param>
		/// <param name="gameItem">
		/// The game item that we will be patching
		/// </param>
        public LaunchingGamePresenter(LaunchingGameView parentView, LaunchingGameWorkItem workItem, GameItem gameItem) : base(parentView, workItem, gameItem)
        {
            // Disposing the view cancels any launch delay and ends the work item, tying their
            // lifetimes together.
            parentView.Disposed += new EventHandler(View_Disposed);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Invokes the launch command on the LaunchingGameWorkItem
        /// </summary>
        public void PlayButtonPushed()
        {
            WorkItem.LaunchGame();
        }

		/// <summary>
		/// Returns true if we are repairing the game, false otherwise
		/// </summary>
        protected bool IsRepairing()
        {
            bool repair = false;

            // Repairing covers RepairingState, and ApplyingUpdatesState when its patch-process
            // operation is flagged as a repair.
            if (GameItem.CurrentState is GameItem.RepairingState)
            {
                repair = true;
            }
            else if (GameItem.CurrentState is GameItem.ApplyingUpdatesState)
            {
                // Without progress data or a PatchProcess descendant, applying updates counts as
                // not repairing.
                if (GameItem.HeadOperationProgress != null)
                {
                    Patcher.PatcherPatchProcessOperationState patchState = GameItem.HeadOperationProgress.FindDescendentOfType(OperationType.PatchProcess) as Patcher.PatcherPatchProcessOperationState;
                    if (patchState != null)
                    {
                        repair = patchState.IsRepair;
                    }
                }
            }
            return repair;
        }

		/// <summary>
		/// Termiantes the LaunchingGameWorkItem
		/// </summary>
        public void Close()
        {
            bool terminate = true;
			// Confirm that the user really wants to cancel repairing
            if (IsRepairing())
            {
                // Modal, so the game state can change while the question is open.
                DialogResult result = LauncherMessageBox.Show(SR.LaunchingGameCancelRepairQuestion(GameItem.DisplayName), SR.GenericWindowCaption, MessageBoxButtons.YesNo);

                // We change what we are doing while waiting for the user to confirm
                if (result == DialogResult.No || !this.IsRepairing())
                {
                    // Re-checked after the prompt. If the repair ended while the user was
                    // deciding, even a Yes does not terminate.
                    terminate = false;
                }
            }

            if (terminate)
            {
                // When not repairing, the work item terminates without asking.
                WorkItem.Terminate();
            }
        }
        #endregion

        #region Private methods

        private void View_Disposed(object sender, EventArgs e)
        {
            // Cancelling the pending delay keeps the game from starting after its window is gone.
            if (GameItem.CurrentState is GameItem.LaunchDelayState)
            {
                ((GameItem.LaunchDelayState)GameItem.CurrentState).RequestCancel();
            }

            // Avoids a second Terminate when the work item has already ended.
            if ((WorkItem != null) && (WorkItem.Status != WorkItemStatus.Terminated))
            {
                WorkItem.Terminate();
            }

            // The presenter lets go of the game, so later patcher progress no longer reaches this
            // closed window.
            GameItem = null;
        }
        #endregion
    }
}
