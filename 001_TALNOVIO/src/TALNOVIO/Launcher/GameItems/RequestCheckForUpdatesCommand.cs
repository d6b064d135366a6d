/*
 * Command that forces an update check on any state implementing ICanCheckForUpdatesState, and can
 * show caller-supplied text in place of the localized label. Execute calls
 * ForceCheckForUpdates(true) unless the command is obsolete, and otherwise returns
 * CommandObsolete.
 */
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    public class RequestCheckForUpdatesCommand : StateCommand
    {
        private string m_overrideDisplayName;

        public override string DisplayName
        {
            // A null override, which the one-argument constructor passes, falls back to the
            // localized SR text; an empty string is not null, so it would be shown as is.
            get { return (m_overrideDisplayName == null) ? SR.CommandRequestCheckForUpdates : m_overrideDisplayName; }
        }

        public GameItem.ICanCheckForUpdatesState ParentState
        {
            get
            {
                return (GameItem.ICanCheckForUpdatesState)base.ParentState;
            }
        }


        public RequestCheckForUpdatesCommand(GameItem.ICanCheckForUpdatesState parentState)
            : this(parentState, null)
        {
        }

        public RequestCheckForUpdatesCommand(GameItem.ICanCheckForUpdatesState parentState, string overrideDisplayName)
            : base(CommandId.RequestCheckForUpdates, parentState)
        {
            m_overrideDisplayName = overrideDisplayName;
        }

        public override CommandResult Execute()
        {
            if (!IsObsolete) { return ParentState.ForceCheckForUpdates(true); }

            return CommandResult.CommandObsolete;
        }
    }
}
