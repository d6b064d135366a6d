namespace TALNOVIO.Launcher.StateMachine
{
    /// <summary>
    /// Declaration of the interface for a State Machine.
    /// </summary>
    public interface IStateMachine
    {
        ///<summary>
        /// Access the current state of the StateMachine.
        ///</summary>
        IState CurrentState { get; }

        /// <summary>
        /// Raised when the state of the StateMachine has changed.
        /// </summary>
        event StateMachineStateChangedEventHandler StateMachineStateChanged;
    }
}
