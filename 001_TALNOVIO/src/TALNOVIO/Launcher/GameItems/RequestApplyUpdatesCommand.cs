/*
 * Command offered while a game item is ready to apply updates. Execute forwards to the state's
 * RequestApplyUpdates unless the command is obsolete, and otherwise returns CommandObsolete.
 */
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    public class RequestApplyUpdatesCommand : StateCommand
    {
        public override string DisplayName
        {
            get { return SR.CommandRequestApplyUpdates; }
        }

        public GameItem.ReadyToApplyUpdatesState ParentState
        {
            get
            {
                // The cast matches the state type the constructor accepts; a state of another type
                // would throw InvalidCastException.
                return (GameItem.ReadyToApplyUpdatesState)base.ParentState;
            }
        }


        public RequestApplyUpdatesCommand(GameItem.ReadyToApplyUpdatesState parentState)
            : base(CommandId.RequestApplyUpdates, parentState)
        {
        }

        public override CommandResult Execute()
        {
            if (!IsObsolete) { return ParentState.RequestApplyUpdates(); }

            return CommandResult.CommandObsolete;
        }
    }
}
