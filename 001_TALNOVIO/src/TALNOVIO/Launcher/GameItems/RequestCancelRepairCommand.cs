using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Command that cancels a running repair; valid only while its RepairingState is current.
    /// </summary>
    public class RequestCancelRepairCommand : StateCommand
    {
        public override string DisplayName
        {
            get { return SR.CommandRequestCancelRepair; }
        }

        /// <summary>
        /// The cast cannot fail, because the only constructor passes a RepairingState to the base.
        /// </summary>
        public new GameItem.RepairingState ParentState
        {
            get
            {
                return (GameItem.RepairingState)base.ParentState;
            }
        }

        public RequestCancelRepairCommand(GameItem.RepairingState parentState)
            : base(CommandId.RequestCancelRepair, parentState)
        {
        }

        public override CommandResult Execute()
        {
            // An obsolete command reports CommandObsolete and leaves the repair untouched.
            if (!IsObsolete) { return ParentState.RequestCancel(); }

            return CommandResult.CommandObsolete;
        }
    }
}
