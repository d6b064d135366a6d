using System;

namespace TALNOVIO.Launcher.StateMachine
{
    /// <summary>
    /// The arguments which are passed the the StateMachineStateChangedEventHandler.
    /// </summary>
    public class StateMachineStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both states are fixed at construction and only exposed through read-only properties, so
        /// a handler sees a stable snapshot of the transition.
        /// </summary>
        IState m_oldState;
        IState m_newState;

        /// <summary>
        /// The StateMachiner state before the transition.
        /// </summary>
        public IState OldState
        {
            get
            {
                return m_oldState;
            }
        }

        /// <summary>
        /// The StateMachine state after the transition.
        /// </summary>
        public IState NewState
        {
            get
            {
                return m_newState;
            }
        }

        /// <summary>
        /// Initializes a new instance of the StateMachineStateChangedEventArgs class.
        /// </summary>
        /// <param name="oldState">The state before the transition.</param>
        /// <param name="newState">The state after the transition.</param>
        public StateMachineStateChangedEventArgs(IState oldState, IState newState)
        {
            // No null check is made, so either state may be null and handlers must allow for that.
            this.m_oldState = oldState;
            this.m_newState = newState;
        }
    }
}
