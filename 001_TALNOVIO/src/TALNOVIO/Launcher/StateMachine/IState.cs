namespace TALNOVIO.Launcher.StateMachine
{
    /// <summary>
    /// The declaration for the interface ot State objects.
    /// </summary>
    public interface IState
    {
        /// <summary>
        /// The parent state machine of this State object.
        /// </summary>
        IStateMachine ParentStateMachine { get; }

        /// <summary>
        /// The text to display at any given time in a user interface.
        /// </summary>
        string StateText { get; }

        /// <summary>
        /// State transition behaviors for entering a state.
        /// </summary>
        void Enter();

        /// <summary>
        /// State transition behaviors for exiting a state.
        /// </summary>
        void Exit();
    }
}
