/*
 * Represents an installed, patchable game ready to launch. From here the user can run it, check
 * for updates, repair it or apply a single patch. Running either goes straight to LaunchDelayState
 * or first through CheckingForUpdatesState set up to launch afterwards, depending on the bypass
 * flag and on whether the work item allows an update check. A state built with the bypass flag
 * launches as soon as it is entered.
 */
using System.Collections.Generic;

namespace TALNOVIO.Launcher.GameItems
{
    public partial class GameItem
    {
        /// <summary>
        /// A state in which update patches currently exist that may pertain to this GameItem
        /// but haven't begun being downloaded or applied.
        /// </summary>
        public class ReadyToPlayPatchableState : LaunchableState,
            ICanCheckForUpdatesState, ICanRunState,
            ICanApplyPatchState, /* not waiting for patcher */
            ICanRepairState /* not waiting for patcher, no updates applied yet */
        {

            /// <summary>
            /// Set only through the two-argument constructor. True skips the update check on run
            /// and starts the game as soon as Enter runs.
            /// </summary>
            bool m_bypassUpdateCheck;

            public ReadyToPlayPatchableState(GameItem parent) : this(parent, false) { }

            public ReadyToPlayPatchableState(GameItem parent, bool bypassUpdateCheck)
                : base(parent)
            {
                m_bypassUpdateCheck = bypassUpdateCheck;
            }

            #region impl of GameItemState methods and properties

            public override Status StateStatus
            {
                // ReadyToPlay is reported whether or not updates might be pending.
                get { return Status.ReadyToPlay; }
            }

            public override string StateText
            {
                get { return Resources.SR.ReadyToPlayStateText; }
            }

            public override void Enter()
            {
                base.Enter();
                // Clears the install flag on every entry, whichever state led here.
                this.ParentGame.IsInstalling = false;
                if (m_bypassUpdateCheck)
                {
                    // Called from Enter, so with the bypass flag set the state is left again at
                    // once for LaunchDelayState.
                    ForceRun();
                }
            }

            #endregion

            #region impl of ICanCheckForUpdatesState

            /// <summary>
            /// Request to check for new Updates/Patches.
            /// </summary>
            /// <param name="startDownloadIfAvailable">If true, will transition
            /// to downloading patches *if any are available*.</param>
            /// <returns></returns>
            public CommandResult RequestCheckForUpdates(bool startDownloadIfAvailable)
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else if (this.ParentGame.WorkItem.RequestToCheckForUpdates(this.ParentGame))
                {
                    // Runs only after the work item approves. A refusal returns Failure and leaves
                    // this state current.
                    return ForceCheckForUpdates(startDownloadIfAvailable);
                }
                else
                {
                    return CommandResult.Failure;
                }
            }

            /// <summary>
            /// Gets the Update manager to check for new Updates/Patches by making a web service call.
            /// </summary>
            /// <returns></returns>
            public CommandResult ForceCheckForUpdates(bool startDownloadIfAvailable)
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else
                {
                    // While the game is running no check is started, yet Success is still
                    // returned.
                    if (!this.ParentGame.IsRunning)
                    {
                        this.ParentGame.SetCurrentState(this,
                            new CheckingForUpdatesState(this.ParentGame, startDownloadIfAvailable));
                    }
                    return CommandResult.Success;
                }
            }

            #endregion

            #region ICanRepairState

            public CommandResult RequestRepair()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else if (this.ParentGame.WorkItem.RequestRepair(this.ParentGame))
                {
                    return ForceRepair();
                }
                else
                {
                    return CommandResult.Failure;
                }
            }

            public CommandResult ForceRepair()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else
                {
                    // Repair replaces this state with RepairingState.
                    this.ParentGame.SetCurrentState(this, new RepairingState(this.ParentGame));
                    return CommandResult.Success;
                }
            }


            #endregion

            #region ICanRunState

            public CommandResult RequestRun()
            {
                GameItem parent = (GameItem)this.m_parent;

                // RequestToRun decides whether to run. On approval, ForceRun chooses between
                // checking for updates and launching.
                if (parent.WorkItem.RequestToRun(parent))
                {
                    return ForceRun();
                }
                else
                {
                    return CommandResult.Failure;
                }
            }

            public CommandResult ForceRun()
            {
                // Check for Updates....
                if (m_bypassUpdateCheck || !this.ParentGame.WorkItem.RequestToCheckForUpdates(this.ParentGame))
                {
                    // ...and launch right away.
                    this.ParentGame.SetCurrentState(this,
                        new LaunchDelayState(this.ParentGame));
                }
                else
                {
                    // ...aggressive check for updates, and launch when done.
                    this.ParentGame.SetCurrentState(this,
                        new CheckingForUpdatesState(this.ParentGame, true, true));
                }
                // The work item is asked about an update check only when the bypass flag is off,
                // because the or-expression stops at the flag. Both paths return Success.
                return CommandResult.Success;
            }

            #endregion

            #region impl ICanApplyPatchState

            public CommandResult ForceApplyPatch(string patchFilename)
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                // Applies one named patch directly, without asking the work item.
                this.ParentGame.SetCurrentState(this,
                    new ApplyingUpdatesState(this.ParentGame, patchFilename));
                return CommandResult.Success;
            }

            #endregion

            public override Command[] GetValidCommands()
            {
                // Base commands come first, then the update check, then repair only when the game
                // is repairable.
                List<Command> retVal = new List<Command>();
                retVal.AddRange(base.GetValidCommands());
                retVal.Add(new RequestCheckForUpdatesCommand(this));
                if (this.ParentGame.IsRepairable)
                {
                    retVal.Add(new RequestRepairCommand(this));
                }
                return retVal.ToArray();
            }

        }
    }
}
