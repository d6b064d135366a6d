/*
 * Resume command typed against the broad LaunchableState. Execute checks the concrete state and
 * calls RequestResume on a DownloadingUpdatesPausedState or a DownloadingIncrementalUpdateState.
 */
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    public class RequestResumeDownloadUpdatesCommand : StateCommand
    {
        public override string DisplayName
        {
            get { return SR.CommandRequestResumeDownloadUpdates; }
        }

        public GameItem.LaunchableState ParentState
        {
            get
            {
                return (GameItem.LaunchableState)base.ParentState;
            }
        }


        public RequestResumeDownloadUpdatesCommand(GameItem.LaunchableState parentState)
            : base(CommandId.RequestResumeDownloadUpdates, parentState)
        {
        }

        public override CommandResult Execute()
        {
            if (!IsObsolete)
            {
                if (ParentState is GameItem.DownloadingUpdatesPausedState) {
                    // A paused full download resumes with false, while the incremental state below
                    // is resumed with true.
                    return (ParentState as GameItem.DownloadingUpdatesPausedState).RequestResume(false);
                } else if (ParentState is GameItem.DownloadingIncrementalUpdateState) {
                    return (ParentState as GameItem.DownloadingIncrementalUpdateState).RequestResume(true);
                }
            }

            // Reached both when the command is obsolete and when the state is neither handled
            // type, so callers get CommandObsolete in either case.
            return CommandResult.CommandObsolete;
        }
    }
}
