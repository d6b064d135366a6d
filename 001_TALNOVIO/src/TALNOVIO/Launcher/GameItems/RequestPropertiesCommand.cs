using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Opens the game's properties window. It belongs to the game, not to one of its states, so it
    /// never becomes obsolete and is offered after the state's own commands.
    /// </summary>
    public class RequestPropertiesCommand : Command
    {
        private GameItem m_gameItem;

        public override string DisplayName
        {
            get { return SR.CommandRequestProperties; }
        }

        public RequestPropertiesCommand(GameItem gameItem)
            : base(CommandId.RequestProperties)
        {
            m_gameItem = gameItem;
        }

        public override CommandResult Execute()
        {
            return m_gameItem.WorkItem.RequestProperties(m_gameItem) ? CommandResult.Success : CommandResult.Failure;
        }
    }
}
