namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// An action the user may start for a game item, shown as a button or a menu item. The Id is
    /// what a view keeps in the item's Tag and hands back to its presenter.
    /// </summary>
    public abstract class Command
    {
        private CommandId m_id;

        public CommandId Id
        {
            get { return m_id; }
        }

        public abstract string DisplayName { get; }

        protected Command(CommandId id)
        {
            m_id = id;
        }

        public abstract CommandResult Execute();
    }
}
