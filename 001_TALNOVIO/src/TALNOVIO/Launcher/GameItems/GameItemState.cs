using System;
using System.ComponentModel;
using TALNOVIO.Launcher.StateMachine;

namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Base for every game state; thread marshalling is passed to the owning GameItem so states can
    /// be invoked from worker threads.
    /// </summary>
    public abstract class GameItemState : State, IGameItemState, ISynchronizeInvoke
    {
        #region Enumerations
        public enum Status
        {
            NoStatusSet,
            ReadyToPlay,
            InputRequired,
            Processing
        }
        #endregion

        #region Public and Private - Members & Properties

        public abstract Status StateStatus { get; }

        /// <summary>
        /// Hides the base property with a typed version; the cast assumes the parent is always a
        /// GameItem, which the constructor requires.
        /// </summary>
        public new GameItem ParentStateMachine
        {
            get { return (GameItem)(base.ParentStateMachine); }
        }

        protected GameItemState(GameItem parent)
            : base(parent)
        {
        }

        #endregion //Public and Private - Members & Properties

        #region Delegate Support

        /// <summary>
        /// All invoke members forward to ParentGame, so every state shares the game's
        /// synchronization context.
        /// </summary>
        public IAsyncResult BeginInvoke(Delegate method, params object[] args)
        {
            return ParentGame.BeginInvoke(method, args);
        }

        public object EndInvoke(IAsyncResult result)
        {
            return ParentGame.EndInvoke(result);
        }

        public object Invoke(Delegate method, params object[] args)
        {
            return ParentGame.Invoke(method, args);
        }

        public bool InvokeRequired
        {
            get { return ParentGame.InvokeRequired; }
        }

        #endregion


        #region IGameItemState Members

        public GameItem ParentGame
        {
            get { return ParentStateMachine; }
        }

        #endregion//IGameItemState Members

        #region Resource Load Analysis

        /// <summary>
        /// Defaults to no load; states doing downloads or patching are expected to override these.
        /// </summary>
        public virtual ResourceLoad CPULoad
        {
            get { return ResourceLoad.None; }
        }

        public virtual ResourceLoad BandwidthLoad
        {
            get { return ResourceLoad.None; }
        }
        #endregion //Resource Load Analysis

        #region Command Management

        /// <summary>
        /// A readable Boolean to check if the state has changed,
        /// invalidating attempts to change state
        /// </summary>
        /// <remarks>
        /// This check starts with the simplest consideration, to see
        /// that the current state is not this state, but can be 
        /// extended to consider update-frequency and age of update (since the
        /// last state change)
        /// </remarks>
        public bool IsObsolete
        {
            // Reference comparison: a new state object of the same type still makes this one
            // obsolete.
            get { return ((this != ParentStateMachine.CurrentState)); }
        }
        #endregion //Command Management

        #region IGameItemState Members

        public abstract Command[] GetValidCommands();

        #endregion
    }
}
