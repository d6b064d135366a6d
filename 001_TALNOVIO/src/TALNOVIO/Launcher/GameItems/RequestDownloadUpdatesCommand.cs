/*
 * Command offered when updates are ready to download. Execute calls the state's
 * RequestDownloadUpdates(true) unless the command is obsolete, and otherwise returns
 * CommandObsolete.
 */
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    public class RequestDownloadUpdatesCommand : StateCommand
    {
        public override string DisplayName
        {
            get { return SR.CommandRequestDownloadUpdates; }
        }

        public GameItem.ReadyToDownloadUpdatesState ParentState
        {
            get
            {
                // The cast matches the state type the constructor accepts; a state of another type
                // would throw InvalidCastException.
                return (GameItem.ReadyToDownloadUpdatesState)base.ParentState;
            }
        }


        public RequestDownloadUpdatesCommand(GameItem.ReadyToDownloadUpdatesState parentState)
            : base(CommandId.RequestDownloadUpdates, parentState)
        {
        }

        public override CommandResult Execute()
        {
            if (!IsObsolete) { return ParentState.RequestDownloadUpdates(true); }

            return CommandResult.CommandObsolete;
        }
    }
}
