/*
 * Pause command typed against the broad LaunchableState. Execute checks the concrete state and
 * calls RequestPause on a DownloadingUpdatesState or a DownloadingIncrementalUpdateState.
 */
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    public class RequestPauseDownloadUpdatesCommand : StateCommand
    {
        public override string DisplayName
        {
            get { return SR.CommandRequestPauseDownloadUpdates; }
        }

        public GameItem.LaunchableState ParentState
        {
            get
            {
                return (GameItem.LaunchableState)base.ParentState;
            }
        }


        public RequestPauseDownloadUpdatesCommand(GameItem.LaunchableState parentState)
            : base(CommandId.RequestPauseDownloadUpdates, parentState)
        {
        }

        public override CommandResult Execute()
        {
            if (!IsObsolete)
            {
                // The two state types are tested in order, and only these two can be paused.
                if (ParentState is GameItem.DownloadingUpdatesState) {
                    return (ParentState as GameItem.DownloadingUpdatesState).RequestPause();
                } else if (ParentState is GameItem.DownloadingIncrementalUpdateState) {
                    return (ParentState as GameItem.DownloadingIncrementalUpdateState).RequestPause();
                }
            }

            // Reached both when the command is obsolete and when the state is neither downloading
            // type, so callers get CommandObsolete in either case.
            return CommandResult.CommandObsolete;
        }
    }
}
