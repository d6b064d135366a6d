/*
 * Defines the states in which a GameItem waits for user input or runs its game, and the capability
 * interfaces those states implement for each kind of command they accept. Most command methods
 * first check IsObsolete and return CommandObsolete once the game has moved to another state. They
 * then call ParentGame.SetCurrentState with themselves and a newly built successor state. Request
 * methods first ask ParentGame.WorkItem for permission and return Failure when it refuses, then
 * delegate to the matching Force method, which skips that step. NotificationPropertyNames holds
 * string constants naming the bindable properties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TALNOVIO.Launcher.Data;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Launcher.SmartParts;
using TALNOVIO.Launcher.StateMachine;
using TALNOVIO.Logging;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.GameItems
{
    public partial class GameItem : LauncherItemBase, IPatchable, IStateMachine, INotifyPropertyChanged, IProgressNotifier, ISynchronizeInvoke
    {
        #region Public and Private - Members & Properties

        /// <summary>
        /// The list of property names that can be bound
        /// </summary>
        public static class NotificationPropertyNames
        {
            /// <summary>
            /// Each value spells its constant's own name, so a renamed property needs its constant
            /// changed to match.
            /// </summary>
            public const string AddendumData = "AddendumData";

            public const string CurrentState = "CurrentState";

            public const string CurrentInstallDirectory = "CurrentInstallDirectory";

            public const string IsInstalled = "IsInstalled";

            public const string LastUpdatedDate = "LastUpdatedDate";

            public const string LastSelectedDate = "LastSelectedDate";

            public const string LastViewedPatchNotesDate = "LastViewedPatchNotesDate";

            public const string LastPlayedDate = "LastPlayedDate";

            public const string LastStartLocation = "LastStartLocation";

            public const string UserGameArguments = "UserGameArguments";

            public const string InstallingGame = "InstallingGame";
        }

        #endregion //Public and Private - Members & Properties

        #region GameItemState Classes 

        #region Not Patchable

        #region ReadyToCheckForUpdatesState

        public partial class ReadyToCheckForUpdatesState : LaunchableState, ICanCheckForUpdatesState, ICanRepairState
        {
            /// <summary>
            /// Asks the work item nothing: it moves straight to CheckingForUpdatesState and passes
            /// startDownloadIfAvailable to the new state.
            /// </summary>
            public CommandResult ForceCheckForUpdates(bool startDownloadIfAvailable)
            {
                // IsObsolete is true once this object is no longer the game's CurrentState, so a
                // command held from an older state reports CommandObsolete and does not overwrite
                // the newer state.
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }

                ParentGame.SetCurrentState(this, new CheckingForUpdatesState(ParentGame, startDownloadIfAvailable));

                return CommandResult.Success;
            }

            /// <summary>
            /// Request that this item's work item be repaired,
            /// and changes state to RepairingState when the work item
            /// allows it
            /// </summary>
            public CommandResult RequestRepair()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }

                // The work item can veto the repair; a false return leaves the state unchanged and
                // reports Failure. On approval ForceRepair runs, which repeats the obsolete check
                // before switching to RepairingState.
                if (false == ParentGame.WorkItem.RequestRepair(ParentGame))
                {
                    return CommandResult.Failure;
                }

                return ForceRepair();
            }

            /// <summary>
            /// Force the Repairing process to begin, and changes the state to RepairingState
            /// </summary>
            public CommandResult ForceRepair()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }

                ParentGame.SetCurrentState(this, new RepairingState(ParentGame));

                return CommandResult.Success;
            }
        }
        #endregion

        #endregion //Not Patchable

        #region PatchableInstallationRequired

        #region ReadyToDownloadUpdatesState

        /// <summary>
        /// Input-required state that holds the patches to download until a download, apply-patch or
        /// repair command moves the game on.
        /// </summary>
        public class ReadyToDownloadUpdatesState : LaunchableState, ICanApplyPatchState, ICanRepairState
        {
            /// <summary>
            /// Stored by reference and handed as-is to DownloadingUpdatesState, so the caller, this
            /// state and the next state all share one array.
            /// </summary>
            private DownloadablePatchApplicationInfo[] m_patchesToDownload;
            public ReadyToDownloadUpdatesState(GameItem parent, DownloadablePatchApplicationInfo[] patchesToDownload)
                : base(parent)
            {
                m_patchesToDownload = patchesToDownload;
            }

            public override Status StateStatus
            {
                get { return Status.InputRequired; }
            }

            public override string StateText
            {
                get { return Resources.SR.ReadyToDownloadUpdatesStateText; }
            }

            /// <summary>
            /// Builds a new list on each call. The update-labelled launch command always comes
            /// first, and a repair command is appended only while ParentGame.IsRepairable is true,
            /// giving one or two commands.
            /// </summary>
            public override Command[] GetValidCommands()
            {
                List<Command> commands = new List<Command>();

                commands.Add(GetLaunchCommand(Resources.SR.CommandUpdate));
                if (ParentGame.IsRepairable)
                {
                    commands.Add(new RequestRepairCommand(this));
                }

                return commands.ToArray();
            }

            /// <summary>
            /// On approval the flag is passed unchanged to ForceDownloadUpdates under a different
            /// parameter name, and that method repeats the obsolete check.
            /// </summary>
            public CommandResult RequestDownloadUpdates(bool startApplicationAfterDownload)
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }

                if (ParentGame.WorkItem.RequestToDownloadUpdates(ParentGame))
                {
                    return ForceDownloadUpdates(startApplicationAfterDownload);
                }
                else
                {
                    return CommandResult.Failure;
                }
            }

            public CommandResult ForceDownloadUpdates(bool applyPatchesAfterDownload)
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }

                // The flag tells DownloadingUpdatesState whether patches are to be applied once
                // the download finishes.
                ParentGame.SetCurrentState(this, new DownloadingUpdatesState(ParentGame, m_patchesToDownload, applyPatchesAfterDownload));

                return CommandResult.Success;
            }

            #region ICanApplyPatchState Members

            /// <summary>
            /// Skips downloading and goes to ApplyingUpdatesState with one named patch file;
            /// m_patchesToDownload plays no part in this path.
            /// </summary>
            public CommandResult ForceApplyPatch(string patchFilename)
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }

                ParentGame.SetCurrentState(this, new ApplyingUpdatesState(ParentGame, patchFilename));

                return CommandResult.Success;
            }
            #endregion

            #region ICanRepairState Members

            /// <summary>
            /// Request that this item's work item be repaired,
            /// and changes state to RepairingState when the work item
            /// allows it
            /// </summary>
            public CommandResult RequestRepair()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }

                // Same veto-then-force sequence as the repair request of
                // ReadyToCheckForUpdatesState.
                if (false == ParentGame.WorkItem.RequestRepair(ParentGame))
                {
                    return CommandResult.Failure;
                }

                return ForceRepair();
            }

            /// <summary>
            /// Force the Repairing process to begin, and changes the state to RepairingState
            /// </summary>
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
        }
        #endregion

        #endregion //PatchableInstallationRequired

        #region Common

        #region ReadyToPlayState

        /// <summary>
        /// Reports ReadyToPlay and accepts run commands.
        /// </summary>
        public class ReadyToPlayState : LaunchableState, ICanRunState
        {
            public ReadyToPlayState(GameItem parent)
                : base(parent)
            {
            }

            #region Game Methods

            public override Status StateStatus
            {
                get { return Status.ReadyToPlay; }
            }

            public override string StateText
            {
                get { return Resources.SR.ReadyToPlayStateText; }
            }

            #endregion //Game Methods

            #region ICanRunGameState Members

            /// <summary>
            /// Request that this item's work item run the event associated with Running.
            /// </summary>
            /// <remarks>
            /// Work item's RequestToRun will be called, and must return true for 
            /// the game to change its state to Running
            /// </remarks>
            public CommandResult RequestRun()
            {
                // Casts the protected m_parent field; it refers to the same GameItem that
                // ParentGame returns. A false answer from the work item yields Failure and leaves
                // the state unchanged.
                GameItem game = (GameItem)m_parent;
                if (false == game.WorkItem.RequestToRun(game))
                {
                    return CommandResult.Failure;
                }

                return ForceRun();
            }

            /// <summary>
            /// Force the game to run
            /// </summary>
            /// <remarks>
            /// This method does not call the work item, so premission to run will not be requested.
            /// </remarks>
            public CommandResult ForceRun()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }

                // A run goes to LaunchDelayState first, not directly to RunningState.
                ParentGame.SetCurrentState(this, new LaunchDelayState(ParentGame));

                return CommandResult.Success;
            }
            #endregion //ICanRunGameState Members

            #region Command Management

            /// <summary>
            /// Adds nothing beyond the inherited LaunchableState commands; the list only copies
            /// them into a new array.
            /// </summary>
            public override Command[] GetValidCommands()
            {
                List<Command> commands = new List<Command>();
                commands.AddRange(base.GetValidCommands());

                return commands.ToArray();
            }
            #endregion //Command Management
        }
        #endregion

        #region RunningState

        /// <summary>
        /// Processing state held while the game runs.
        /// </summary>
        public class RunningState : GameItemState
        {
            public RunningState(GameItem parent)
                : base(parent)
            {
            }

            #region Game Methods
            public override string StateText
            {
                get { return Resources.SR.RunningStateText; }
            }

            public override Status StateStatus
            {
                get { return Status.Processing; }
            }

            #endregion //Game Methods

            #region Command Management

            /// <summary>
            /// Always returns an empty array, so no command is offered while the game is running.
            /// </summary>
            public override Command[] GetValidCommands()
            {
                var commands = new List<Command>();

                return commands.ToArray();
            }
            #endregion Command Management

            /// <summary>
            /// Chooses the ready state from ParentGame.IsPatchable: patchable games return to
            /// ReadyToPlayPatchableState, others to ReadyToPlayState. It returns no CommandResult.
            /// </summary>
            public void ForceToReadyToPlay()
            {
                if (ParentGame.IsPatchable)
                {
                    ParentGame.SetCurrentState(this, new ReadyToPlayPatchableState(ParentGame));
                }
                else
                {
                    ParentGame.SetCurrentState(this, new ReadyToPlayState(ParentGame));
                }
            }
        }
        #endregion

        #endregion //Common

        #endregion //GameItemState Classes

        #region State Interfaces

        #region Common

        #region ICanRunState

        /// <summary>
        /// Capability interfaces: a state implements one for each kind of command it accepts.
        /// Request members consult the work item, Force members do not.
        /// </summary>
        public interface ICanRunState : IGameItemState
        {
            CommandResult RequestRun();
            CommandResult ForceRun();
        }
        #endregion

        #region ICanCheckForUpdatesState

        public interface ICanCheckForUpdatesState : IGameItemState
        {
            CommandResult RequestCheckForUpdates(bool startDownloadIfAvailable);
            CommandResult ForceCheckForUpdates(bool startDownloadIfAvailable);
        }

        #endregion

        public interface ICanLaunchState : IGameItemState
        {
            CommandResult RequestLaunch();
        }

        /// <summary>
        /// Only a Force member is declared here, so applying a patch through this interface never
        /// asks the work item.
        /// </summary>
        public interface ICanApplyPatchState : IGameItemState
        {
            CommandResult ForceApplyPatch(string patchFilename);
        }

        public interface ICanUninstallState : IGameItemState
        {
            CommandResult RequestUninstall();
            CommandResult ForceUninstall();
        }

        public interface ICanCancelLaunchState : IGameItemState
        {
            CommandResult RequestCancel();
        }

        /// <summary>
        /// This signature matches ICanCancelLaunchState.RequestCancel, so a class implementing both
        /// interfaces satisfies both with one public method unless it implements them explicitly.
        /// </summary>
        public interface ICanCancelInstallState : IGameItemState
        {
            CommandResult RequestCancel();
        }

        /// <summary>
        /// ForceRepair is not part of this interface, so a caller holding only the interface always
        /// goes through the work-item check.
        /// </summary>
        public interface ICanRepairState : IGameItemState
        {
            CommandResult RequestRepair();
        }

        #endregion //Common

        #endregion //State Interfaces
    }
}
