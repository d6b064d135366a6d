using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Command that stops copying an install-on-demand source folder; valid only while its
    /// InstallOnDemandCopyingSourceState is current.
    /// </summary>
    public class RequestCancelIODCopySource : StateCommand
    {
        public override string DisplayName
        {
            get { return SR.CommandRequestCancelIODCopySource; }
        }

        /// <summary>
        /// The cast cannot fail, because the constructor accepts only an
        /// InstallOnDemandCopyingSourceState and hands it to the base.
        /// </summary>
        public new GameItem.InstallOnDemandCopyingSourceState ParentState
        {
            get
            {
                return (GameItem.InstallOnDemandCopyingSourceState)base.ParentState;
            }
        }

        public RequestCancelIODCopySource(GameItem.InstallOnDemandCopyingSourceState parentState)
            : base(CommandId.RequestCancelIODCopySource, parentState)
        {
        }

        public override CommandResult Execute()
        {
            // An obsolete command returns CommandObsolete without calling the state, so a stale
            // button cannot cancel a later copy.
            if (!IsObsolete) { return ParentState.RequestCancel(); }

            return CommandResult.CommandObsolete;
        }
    }
}
