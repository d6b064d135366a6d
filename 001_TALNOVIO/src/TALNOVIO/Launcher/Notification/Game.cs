/*
 * Holds a game's id, name, next available version and patch state. It raises PatchStateChanged,
 * carrying the previous state, whenever the patch state is set to a different value.
 */
using System;

namespace TALNOVIO.Launcher.Notification
{
    public class Game
    {
        #region Event classes

        /// <summary>
        /// Carries the game and the state it had before the change; the new state is read from
        /// Game.PatchState.
        /// </summary>
        public class PatchStateChangedEventArgs : EventArgs
        {
            #region Fields

            private Game    _game;

            /// <summary>
            /// The game whose patch state has changed
            /// </summary>
            public Game Game
            {
                get
                {
                    return _game;
                }
            }

            private PatchState _lastPatchState;

            public PatchState LastPatchState
            {
                get
                {
                    return _lastPatchState;
                }
            }
            #endregion // Fields

            public PatchStateChangedEventArgs(Game game, PatchState lastPatchState)
            {
                _game = game;
                _lastPatchState = lastPatchState;
            }
        }

        /// <summary>
        /// The handler receives no separate sender; the source game is in e.Game.
        /// </summary>
        public delegate void PatchStateChangedEventHandler(PatchStateChangedEventArgs e);

        #endregion // Event classes

        #region Fields
        
        private string  _uniqueId;

        public string UniqueId
        {
            get
            {
                return _uniqueId;
            }
        }

        private string  _name;

        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// The latest version that is available
        /// </summary>
        private Version _nextVersion;

        /// <summary>
        /// Setting NextVersion raises no event.
        /// </summary>
        public Version NextVersion
        {
            get
            {
                return _nextVersion;
            }

            set
            {
                _nextVersion = value;
            }
        }

        private PatchState _patchState = PatchState.ReadyToPlay;

        public PatchState PatchState
        {
            get
            {
                return _patchState;
            }
            set
            {
                // Assigning the current value raises nothing: ReadyToPlay set again to ReadyToPlay
                // fires no event. The field is updated before the event is raised, so handlers see
                // the new state on the game and the old one in LastPatchState.
                if (_patchState != value)
                {
                    PatchState    oldState = _patchState;
                    _patchState = value;
                    OnPatchStateChanged(new PatchStateChangedEventArgs(this, oldState));
                }
            }
        }

        private bool    _suspendPatchStateNotifications = false;

        /// <summary>
        /// Determines whether to set patch state changes on this game.
        /// </summary>
        public bool SuspendPatchStateNotifications
        {
            get
            {
                return _suspendPatchStateNotifications;
            }

            set
            {
                _suspendPatchStateNotifications = value;
            }
        }

        #region PatchStateChanged

        public event PatchStateChangedEventHandler  PatchStateChanged;

        #endregion // PatchStateChanged

        #endregion // Fields

        public Game(string uniqueId, string name) : this(uniqueId, name, PatchState.ReadyToPlay)
        {
        }

        public Game(string uniqueId, string name, PatchState initialPatchState)
        {
            _uniqueId = uniqueId;
            _name = name;
            // The field is assigned directly, so the initial state raises no event.
            _patchState = initialPatchState;
        }

        protected virtual void OnPatchStateChanged(PatchStateChangedEventArgs e)
        {
            // With no subscribers the event is skipped. Handlers run synchronously on the thread
            // that set PatchState.
            if (PatchStateChanged != null)
            {
                PatchStateChanged(e);
            }
        }
    }
}
