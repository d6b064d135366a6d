/*
 * Base for the launcher's states: it keeps the owning IStateMachine and supplies a default
 * StateText and empty Enter and Exit hooks for subclasses to override.
 */
using System;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.StateMachine
{
	public class State : IState
    {
        #region Public and Private - Members & Properties
        /// <summary>
        /// Protected, so subclasses such as ReadyToPlayState can read the owner directly.
        /// </summary>
        protected IStateMachine m_parent;

        public IStateMachine ParentStateMachine
        {
            get { return m_parent; }
        }
        #endregion

        #region State Machine Support
        public virtual String StateText
        {
            get { return SR.DefaultStateText; }
        }
        #endregion
    
        public State(IStateMachine parent)
        {
            m_parent = parent;
        }

        public virtual void Enter()
        {
        }

        public virtual void Exit()
        {
        }
    }
}
