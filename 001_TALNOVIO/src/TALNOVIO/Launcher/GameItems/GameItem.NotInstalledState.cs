using System.Collections.Generic;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.GameItems
{
    public partial class GameItem
    {
        /// <summary>
        /// A state that represents not being "installed" (with a directory).
        /// This may occur even when the entire Game Item exists on a network path, in which case
        /// the transition to the LocalState will occur as part of aggressive detection of game items.
        /// </summary>
        public class NotInstalledState : GameItemState
        {
            public NotInstalledState(GameItem parent) : base(parent) { }

            #region impl GameItemState methods and properties

            public override Status StateStatus
            {
                get { return Status.NoStatusSet; }
            }

            public override string StateText
            {
                get { return Resources.SR.NotInstalledStateText; }
            }

            public override void Enter()
            {
                // Clearing the install directory means the error handling in InstallingState sees
                // no directory if this state is entered again.
                this.ParentGame.CurrentInstallDirectory = null;
            }

            public override Command[] GetValidCommands()
            {
                var cmds = new List<Command>();

                LauncherSettings sett = LauncherConfigurationManager.LauncherSettings;

                if (this.ParentGame.IsInstallable)
                {
                    cmds.Add(new RequestInstallProductCommand(this));
                }
                return cmds.ToArray();
            }

            #endregion

            #region Concrete Region

            #region ICanInstallState

            /// <summary>
            /// Only asks the work item for permission. The install itself is started elsewhere, so
            /// Success means only that the request was accepted.
            /// </summary>
            public CommandResult RequestInstall()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else if (this.ParentGame.WorkItem.RequestToInstall(this.ParentGame, true, false, "FromLauncher"))
                {
                    return CommandResult.Success;
                }
                else
                {
                    return CommandResult.Failure;
                }
            }

            /// <summary>
            /// A game that cannot be installed makes this throw instead of returning Failure.
            /// </summary>
            public CommandResult ForcePrepareToInstall()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else
                {
                    // if this instance of the game is not installable, require a install manifest.
                    if (!ParentGame.IsInstallable)
                    {
                        throw new System.Exception("This game cannot be installed through the Launcher.");
                    }

                    this.ParentGame.SetCurrentState(this, new PreparingToInstallState(ParentGame, true));

                    return CommandResult.Success;
                }
            }

            #endregion

            #endregion

        }
    }
}
