namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// A command offered by one game item state. Once the item has left that state the command is
    /// obsolete and Execute does nothing.
    /// </summary>
    public abstract class StateCommand : Command
    {
        private IGameItemState m_parentState;

        public IGameItemState ParentState
        {
            get { return m_parentState; }
        }

        public bool IsObsolete
        {
            get { return m_parentState.IsObsolete; }
        }

        protected StateCommand(CommandId id, IGameItemState parentState)
            : base(id)
        {
            m_parentState = parentState;
        }
    }
}
