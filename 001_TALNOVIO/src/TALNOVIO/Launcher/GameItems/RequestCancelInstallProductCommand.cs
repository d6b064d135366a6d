using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Command that asks a state implementing ICanCancelInstallState to stop the install.
    /// </summary>
    public class RequestCancelInstallProductCommand : StateCommand
    {
        public override string DisplayName
        {
            get { return SR.CommandRequestCancelInstallProduct; }
        }

        /// <summary>
        /// This hides the base property with the interface type. The cast holds because the
        /// constructor takes only an ICanCancelInstallState.
        /// </summary>
        public new GameItem.ICanCancelInstallState ParentState
        {
            get
            {
                return (GameItem.ICanCancelInstallState)base.ParentState;
            }
        }

        public RequestCancelInstallProductCommand(GameItem.ICanCancelInstallState parentState)
            : base(CommandId.RequestCancelInstallProduct, parentState)
        {
        }

        public override CommandResult Execute()
        {
            // The state decides the result of cancelling. An obsolete command never reaches it and
            // reports CommandObsolete.
            if (!IsObsolete) { return ParentState.RequestCancel(); }

            return CommandResult.CommandObsolete;
        }
    }
}
