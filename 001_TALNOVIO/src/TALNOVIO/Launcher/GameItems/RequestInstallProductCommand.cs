using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Command that asks to install a game that is not installed.
    /// </summary>
    public class RequestInstallProductCommand : StateCommand
    {
        public override string DisplayName
        {
            get { return SR.CommandRequestInstallProduct; }
        }

        /// <summary>
        /// The cast holds because the constructor accepts only a NotInstalledState.
        /// </summary>
        public new GameItem.NotInstalledState ParentState
        {
            get
            {
                return (GameItem.NotInstalledState)base.ParentState;
            }
        }

        public RequestInstallProductCommand(GameItem.NotInstalledState parentState)
            : base(CommandId.RequestInstallProduct, parentState)
        {
        }

        public override CommandResult Execute()
        {
            // An obsolete command returns CommandObsolete, so RequestInstall is reached only
            // through a live command.
            if (!IsObsolete) { return ParentState.RequestInstall(); }

            return CommandResult.CommandObsolete;
        }
    }
}
