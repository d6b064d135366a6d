/*
 * Command offered while updates are being applied. Execute forwards to the state's RequestCancel
 * unless the command is obsolete, and otherwise returns CommandObsolete.
 */
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    public class RequestCancelApplyUpdatesCommand : StateCommand
    {
        public override string DisplayName
        {
            get { return SR.CommandRequestCancelApplyUpdates; }
        }

        public GameItem.ApplyingUpdatesState ParentState
        {
            get
            {
                // The cast matches the state type the constructor accepts; a state of another type
                // would throw InvalidCastException.
                return (GameItem.ApplyingUpdatesState)base.ParentState;
            }
        }


        public RequestCancelApplyUpdatesCommand(GameItem.ApplyingUpdatesState parentState)
            : base(CommandId.RequestCancelApplyUpdates, parentState)
        {
        }

        public override CommandResult Execute()
        {
            if (!IsObsolete) { return ParentState.RequestCancel(); }

            return CommandResult.CommandObsolete;
        }
    }
}
