using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Command that asks a state implementing ICanRepairState to repair the game.
    /// </summary>
    public class RequestRepairCommand : StateCommand
    {
        public override string DisplayName
        {
            get { return SR.CommandRequestRepair; }
        }

        public new GameItem.ICanRepairState ParentState
        {
            get
            {
                return (GameItem.ICanRepairState)base.ParentState;
            }
        }

        /// <summary>
        /// Any state implementing ICanRepairState can own this command, so one command type serves
        /// each of them.
        /// </summary>
        public RequestRepairCommand(GameItem.ICanRepairState parentState)
            : base(CommandId.Repair, parentState)
        {
        }

        public override CommandResult Execute()
        {
            // An obsolete command never calls RequestRepair.
            if (!IsObsolete) { return ParentState.RequestRepair(); }

            return CommandResult.CommandObsolete;
        }
    }
}
