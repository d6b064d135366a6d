using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using TALNOVIO.NotificationBoxLib;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.Notification
{
    /// <summary>
    /// NotificationManager class
    /// Manages notifications to the user regarding the launcher and game status
    /// </summary>
    public class NotificationManager
    {
        /// <summary>
        /// Notices are queued here rather than shown directly, so display timing is left to the
        /// queue.
        /// </summary>
        private NotificationQueue _queue = new NotificationQueue();

        private bool _gameUpdateNotificationsActive = true;

        private bool _idle;
        private bool _autoDownloadUpdatesActive;
        private bool _autoApplyUpdatesActive;

        // Only notify when the game state has remained the same for some time
        // i.e. don't notify when the state goes from patch required to patch start
        //      it's too difficult to get back and patch right then and there
        private int _gamePatchStateNotificationDelaySeconds = 3;
        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread and needs a running message
        /// loop.
        /// </summary>
        private Timer _pendingTimer = new Timer();
        /// <summary>
        /// Holds one pending change per game, keyed by UniqueId. A newer change for the same game
        /// replaces the older one and restarts its delay.
        /// </summary>
        private Dictionary<string, PendingPatchStateChange> _pendingPatchStateChanges = 
            new Dictionary<string, PendingPatchStateChange>();

        // Keeps track of the last patch state event while the user is idle
        private Dictionary<string, Game.PatchStateChangedEventArgs> _savedPatchStateChangesInIdle =
            new Dictionary<string, Game.PatchStateChangedEventArgs>();

        // This is used to keep track of patch state changed events within a certain time span
        private class PendingPatchStateChange
        {
            private Game.PatchStateChangedEventArgs _patchStateChangedEventArgs;
            private bool _returningFromIdle;
            /// <summary>
            /// The timestamp is taken at construction, so a replacement entry starts the delay from
            /// zero again.
            /// </summary>
            private DateTime _patchStateChangedTime = DateTime.Now;

            public Game.PatchStateChangedEventArgs PatchStateChangedEventArgs
            {
                get { return _patchStateChangedEventArgs; }
            }

            public bool ReturningFromIdle
            {
                get { return _returningFromIdle; }
            }

            public DateTime PatchStateChangedTime
            {
                get { return _patchStateChangedTime; }
            }

            public TimeSpan TimeSincePatchStateChanged
            {
                get { return DateTime.Now - PatchStateChangedTime; }
            }

            public PendingPatchStateChange(Game.PatchStateChangedEventArgs e, bool returningFromIdle)
            {
                _patchStateChangedEventArgs = e;
                _returningFromIdle = returningFromIdle;
            }
        }

        /// <summary>
        /// Sets or gets whether the game update notifications should be displayed
        /// </summary>
        public bool GameUpdateNotificationsActive
        {
            get { return _gameUpdateNotificationsActive; }
            set { _gameUpdateNotificationsActive = value; }
        }

        /// <summary>
        /// Sets or gets whether the the user is idle
        /// </summary>
        /// <remarks>
        /// This is used to determine whether or not to display certain notifications
        /// For instance, when the user is idle, we do not want to display a notification that says
        /// "X patch is ready for download" Because there is nothing the user can do
        /// </remarks>
        public bool Idle 
        {
            get { return _idle; }
            set 
            {
                // Replay happens only on a real transition. Setting Idle to false while already
                // active does nothing.
                if (_idle != value)
                {
                    _idle = value;

                    // Saved changes are replayed only when leaving idle, never when entering it.
                    if (value == false)
                        OnReturnedFromIdle();
                }
            }
        }

        /// <summary>
        /// Sets or gets whether patches should be automatically downloaded
        /// </summary>
        /// <remarks>
        /// This is used to determine which notifications to display.
        /// For instance, we would not want to display the "X patch is ready for download" notification
        /// if the launcher is automatically downloading these updates.
        /// </remarks>
        public bool AutoDownloadUpdatesActive
        {
            get { return _autoDownloadUpdatesActive; }
            set { _autoDownloadUpdatesActive = value; }
        }

        /// <summary>
        /// Sets or gets whether patches should be automatically applied
        /// </summary>
        /// <remarks>
        /// This is used to determine which notifications to display.
        /// For instance, if we are in Idle mode and currently applying an update,
        /// and the AutoApplyUpdatesActive flag is set to true, we will display the notification of
        /// "X patch is currently applying so don't forget to play with us when the patch is done...!"
        /// 
        /// Otherwise, we would display the notification of
        /// "X patch requires manual application"
        /// </remarks>
        public bool AutoApplyUpdatesActive
        {
            get { return _autoApplyUpdatesActive; }
            set { _autoApplyUpdatesActive = value; }
        }

        /// <summary>
        /// Sets or gets how long to wait in seconds before triggering a notification
        /// </summary>
        public int GamePatchStateNotificationDelaySeconds
        {
            get { return _gamePatchStateNotificationDelaySeconds; }
            set { _gamePatchStateNotificationDelaySeconds = value; }
        }

        /// <summary>
        /// Games are kept sorted by UniqueId, so enumeration follows key order. Adding a game also
        /// subscribes the manager to its PatchStateChanged event.
        /// </summary>
        public class GameCollection 
            : IDictionary<string, Game>
        {
            private NotificationManager _owner;
            private SortedList<string, Game> _list = new SortedList<string,Game>();

            public GameCollection(NotificationManager owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// The key is always the game's own UniqueId. A duplicate throws InvalidDataException,
            /// which is reported as a config file error.
            /// </summary>
            public void Add(Game game)
            {
                ((IDictionary<string, Game>)this).Add(game.UniqueId, game);
            }
                     
            public bool ContainsGameName(string uniqueId)
            {
                return ((IDictionary<string, Game>)this).ContainsKey(uniqueId);
            }
            /// <summary>
            /// This is the only path that both checks for duplicates and attaches the
            /// PatchStateChanged handler. Both public Add overloads route through it.
            /// </summary>
            void IDictionary<string, Game>.Add(string key, Game value)
            {
                if (_list.ContainsKey(key))
                    throw new System.IO.InvalidDataException(
                        string.Format("Config file error.  Duplicate entries found for an item with ID: {0}", key));

                _list.Add(key, value);

                value.PatchStateChanged += new Game.PatchStateChangedEventHandler(_owner.OnGamePatchStateChanged);
            }

            bool IDictionary<string, Game>.ContainsKey(string key)
            {
                return _list.ContainsKey(key);
            }

            ICollection<string> IDictionary<string, Game>.Keys
            {
                get { return _list.Keys; }
            }

            public bool Remove(string uniqueId)
            {
                return _list.Remove(uniqueId);
            }

            public bool TryGetValue(string uniqueId, out Game game)
            {
                return _list.TryGetValue(uniqueId, out game);
            }

            ICollection<Game> IDictionary<string, Game>.Values
            {
                get { return _list.Values;}
            }

            public Game this[string uniqueId]
            {
                get { return _list[uniqueId]; }
                // The setter writes straight into the list, without the duplicate check or the
                // event subscription that Add performs.
                set { _list[uniqueId] = value; }
            }

            /// <summary>
            /// item.Key is ignored; the game's UniqueId is used instead.
            /// </summary>
            void ICollection<KeyValuePair<string, Game>>.Add(KeyValuePair<string, Game> item)
            {
                this.Add(item.Value);
            }

            public void Clear()
            {
                _list.Clear();
            }

            bool ICollection<KeyValuePair<string, Game>>.Contains(KeyValuePair<string, Game> item)
            {
                return ((ICollection<KeyValuePair<string, Game>>)_list).Contains(item);
            }

            void ICollection<KeyValuePair<string, Game>>.CopyTo(KeyValuePair<string, Game>[] array, int arrayIndex)
            {
                ((ICollection<KeyValuePair<string, Game>>)_list).CopyTo(array, arrayIndex);
            }

            public int Count
            {
                get { return _list.Count; }
            }

            bool ICollection<KeyValuePair<string, Game>>.IsReadOnly
            {
                get { return ((ICollection<KeyValuePair<string, Game>>)_list).IsReadOnly; }
            }

            bool ICollection<KeyValuePair<string, Game>>.Remove(KeyValuePair<string, Game> item)
            {
                return ((ICollection<KeyValuePair<string, Game>>)_list).Remove(item);
            }

            public IEnumerator<KeyValuePair<string, Game>> GetEnumerator()
            {
                return _list.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
        private GameCollection _games;
        public GameCollection Games { get { return _games; } }

        public class GamePatchStateNotificationClickedEventArgs : EventArgs
        {
            private Game _game;
            public Game Game
            {
                get { return _game; }
                set { _game = value; }
            }

            private PatchState _patchState = Notification.PatchState.ReadyToPlay;
            public PatchState PatchState
            {
                get { return _patchState; }
                set { _patchState = value; }
            }

            public GamePatchStateNotificationClickedEventArgs(Game game, PatchState patchState)
            {
                _game = game;
                _patchState = patchState;
            }
        }
        public delegate void GamePatchStateNotificationClickedEventHandler(GamePatchStateNotificationClickedEventArgs e);
        public event GamePatchStateNotificationClickedEventHandler GamePatchStateNotificationClicked;

        /// <summary>
        /// GamePatchStateNotificationBox class
        /// NotificationBox object with additional Game and PatchState properties
        /// </summary>
        /// <remarks>
        /// To hook into the event when somebody clicks on the hyperlink (label)
        /// 
        /// notificationBox.LinkClicked += new LinkLabelLinkClickedEventHandler(notificationBox_LinkClicked);
        /// </remarks>
        private class GamePatchStateNotificationBox : DefaultNotificationBox
        {
            private Game _game;
            private PatchState _patchState;

            public Game Game
            {
                get { return _game; }
                set { _game = value; }
            }

            public PatchState PatchState
            {
                get { return _patchState; }
                set { _patchState = value; }
            }

            public GamePatchStateNotificationBox(Game game,
                PatchState patchState)
            {
                _game = game;
                _patchState = patchState;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationManager()
            : this(false)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="initiallyIdle">Sets whether the application is initially in Idle state</param>
        public NotificationManager(bool initiallyIdle)
        {
            // This assigns the field, not the Idle property, so construction never triggers a
            // replay.
            _idle = initiallyIdle;
            _games = new GameCollection(this);

            _pendingTimer.Tick += new EventHandler(_pendingTimer_Tick);
            _pendingTimer.Interval = 1000;
            // Ticks begin at once, every 1000 ms. Pending changes are checked at one-second
            // granularity.
            _pendingTimer.Start();
        }

        private void OnGamePatchStateChanged(Game.PatchStateChangedEventArgs e)
        {
            // Every change starts the normal delayed path, whether or not the user is idle.
            HandlePatchStateChangedEvent(e, false);

            bool reallyIdle = false;

            // If we are in idle mode, or any app is appearing as fullscreen (like a game)...
            if (Idle || FullScreenDetector.FullScreenAppDetected())
                reallyIdle = true;

            // While idle or while a full-screen app runs, the event is also kept for replay.
            // Replay happens only on an Idle true-to-false transition, so an entry saved during
            // full-screen alone waits for the next return from idle.
            if (reallyIdle == true)
                SaveLatestPatchStateInfoUntilNotIdle(e);
        }

        private void SaveLatestPatchStateInfoUntilNotIdle(Game.PatchStateChangedEventArgs e)
        {
            // Remove followed by Add keeps only the latest event per game. Remove on a missing key
            // is harmless. This map is keyed by Game.Name, unlike the pending map.
            _savedPatchStateChangesInIdle.Remove(e.Game.Name);
            _savedPatchStateChangesInIdle.Add(e.Game.Name, e);
        }

        private void OnReturnedFromIdle()
        {
            // Replay goes through the normal handler, so it still obeys the notifications-off and
            // suspend flags, and it waits the full delay again.
            foreach (Game.PatchStateChangedEventArgs e in _savedPatchStateChangesInIdle.Values)
                HandlePatchStateChangedEvent(e, true);

            // The map is cleared after the loop because changing a Dictionary during foreach
            // throws.
            _savedPatchStateChangesInIdle.Clear();
        }

        private void HandlePatchStateChangedEvent(Game.PatchStateChangedEventArgs e, bool returningFromIdle)
        {
            // if we have notification events turned off, or if this game asks for notifications to be suspended...
            if (GameUpdateNotificationsActive == false ||
                e.Game.SuspendPatchStateNotifications)
                return;

            // Replacing the entry means only the last state within the delay is notified. For
            // example, PatchRequiredToPlay followed one second later by a patch start yields a
            // single notice for the later state.
            _pendingPatchStateChanges.Remove(e.Game.UniqueId);

            PendingPatchStateChange pendingPatchStateChange =
                new PendingPatchStateChange(e, returningFromIdle);

            _pendingPatchStateChanges.Add(e.Game.UniqueId, pendingPatchStateChange);
        }

        private void _pendingTimer_Tick(object sender, EventArgs e)
        {
            // Finished keys are collected here and removed after the loop, since removing during
            // foreach throws InvalidOperationException.
            List<string> FinishedNotifications = new List<string>();

            foreach (KeyValuePair<string, PendingPatchStateChange> kvp in _pendingPatchStateChanges)
            {
                // The cast truncates and the test is strict. With a delay of 3, four full seconds
                // must pass, so a notice appears about 4 to 5 seconds after the change.
                if ((int)kvp.Value.TimeSincePatchStateChanged.TotalSeconds >
                    GamePatchStateNotificationDelaySeconds)
                {
                    Game.PatchStateChangedEventArgs pscea = kvp.Value.PatchStateChangedEventArgs;
                    // The notice uses the game's current PatchState at fire time, together with
                    // the LastPatchState recorded in the event.
                    NotifyGamePatchStateChanged(pscea.Game, pscea.LastPatchState, kvp.Value.ReturningFromIdle);
                    FinishedNotifications.Add(pscea.Game.UniqueId);
                }
            }

            foreach (string uniqueId in FinishedNotifications)
                _pendingPatchStateChanges.Remove(uniqueId);
        }

        private void NotifyGamePatchStateChanged(Game game, PatchState lastPatchState, bool returningFromIdle)
        {
            // The state is read now, not taken from the event, so the text matches where the game
            // is at display time.
            PatchState patchState = game.PatchState;

            string notificationText = null;
            string nextVersion = "unknown version";
            if (game.NextVersion != null)
                nextVersion = game.NextVersion.ToString();

            // States without a case produce no notice.
            switch (patchState)
            {
                // With auto-apply off, the manual-apply notice is shown even while idle. With
                // auto-apply on, a notice is shown only when not idle.
                case PatchState.PatchApplyRequired:

                    // if auto apply updates is turned off, show the notification that we need to apply the update manually
                    if (AutoApplyUpdatesActive == false)
                        notificationText = Resources.SR.Notification_PatchApplyRequired_NoAutoApply_Text(game.Name, nextVersion);

                    // if we are not idle, notify if patch apply is required (it means it'll be automatically applied later if idle)
                    else if (Idle == false)
                        notificationText = Resources.SR.Notification_PatchApplyRequired_Text(game.Name, nextVersion);

                    break;

                // Nothing is shown unless auto-apply is on. Even then, nothing is shown when the
                // user is neither idle nor returning from idle.
                case PatchState.PatchApplyStarted:

                    // if auto apply updates is on and the user is idle, show a notification
                    if (AutoApplyUpdatesActive == true)
                    {
                        if (returningFromIdle == true)
                            notificationText = Resources.SR.Notification_PatchApplyStarted_ReturningFromIdle_Text(game.Name, nextVersion);
                        else if (Idle == true)
                            notificationText = Resources.SR.Notification_PatchApplyStarted_Idle_Text(game.Name, nextVersion);
                    }

                    break;

                case PatchState.ReadyToPlay:

                    // Reaching ReadyToPlay from PatchApplyStarted or ReadyToInstall reports a
                    // patch applied. Reaching it from InstallStarted reports an install. Any other
                    // previous state stays silent.
                    if (lastPatchState == PatchState.PatchApplyStarted ||
                        lastPatchState == PatchState.ReadyToInstall)
                    {
                        if (returningFromIdle == true)
                            notificationText = Resources.SR.Notification_PatchApplied_ReturningFromIdle_Text(game.Name, nextVersion);
                        else
                            notificationText = Resources.SR.Notification_PatchApplied_Text(game.Name, nextVersion);

                    }
                    else if (lastPatchState == PatchState.InstallStarted)
                    {
                        if (returningFromIdle == true)
                            notificationText = Resources.SR.Notification_GameInstalled_ReturningFromIdle_Text(game.Name);
                        else
                            notificationText = Resources.SR.Notification_GameInstalled_Text(game.Name);
                    }

                    break;
            }

            if (notificationText != null)
                CreateNotification(game, notificationText);
        }

        private void CreateNotification(Game game, string notificationText)
        {
            // Create GamePatchStateNotificationBox object with the PatchState of the game
            GamePatchStateNotificationBox notificationBox =
                new GamePatchStateNotificationBox(game, game.PatchState);

            notificationBox.LinkText = notificationText;
            notificationBox.LinkClicked += new LinkLabelLinkClickedEventHandler(notificationBox_LinkClicked);
               
            _queue.Enqueue(notificationBox);
        }

        private void notificationBox_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clicks from any other sender are ignored.
            if (sender is GamePatchStateNotificationBox)
            {
                GamePatchStateNotificationBox notificationBox = (GamePatchStateNotificationBox)sender;

                if (GamePatchStateNotificationClicked != null)
                {
                    GamePatchStateNotificationClickedEventArgs eventArgs =
                        new GamePatchStateNotificationClickedEventArgs(
                            notificationBox.Game, notificationBox.PatchState);

                    GamePatchStateNotificationClicked(eventArgs);
                }

                // The box closes whether or not any handler is attached.
                notificationBox.Close();
            }
        }
    }
}
