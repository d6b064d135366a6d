/*
 * Owns the window that shows one game's installation. Initialize must come first: it stores the
 * game in the work item's state, where injected parts such as the progress panel read it, and
 * subscribes to the game's state changes. Run then builds the view through the work item's items
 * collection and shows it in a window workspace; termination unsubscribes and disposes the view.
 */
using Microsoft.Practices.CompositeUI;
using TALNOVIO.Launcher;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.StateMachine;
using System.Windows.Forms;

namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
    public class InstallingGameWorkItem : WorkItem
    {
        /// <summary>
        /// Key shared by this work item's state writes and the State injection attributes of its
        /// parts; both sides must use the same string.
        /// </summary>
        public class StateConstants
        {
            public const string InstallingGame = "InstallingGame";
        }

        private GameItem m_game;
        private TALNOVIO.CABUtilities.WindowWorkspaceEx m_parentWorkspace;
        private InstallingGameView m_installingView;

        private bool m_showInstallProgress;

        public GameItem InstallingGame
        {
            get { return m_game; }
            // Mirrors each change into State so parts built later receive the game; an equal value
            // skips the write.
            protected set
            {
                if (m_game != value)
                {
                    m_game = value;
                    this.State[StateConstants.InstallingGame] = m_game;
                }
            }
        }
        public bool ShowInstallProgress
        {
            get
            {
                return m_showInstallProgress;
            }
            set
            {
                m_showInstallProgress = value;
            }
        }

        public void Initialize(GameItem installingGame)
        {
            InstallingGame = installingGame;
            InstallingGame.StateMachineStateChanged += new StateMachineStateChangedEventHandler(InstallingGame_StateMachineStateChanged);
        }

        /// <summary>
        /// Unsubscribes so the game stops calling back into a terminated item; it assumes
        /// Initialize ran, since InstallingGame would otherwise be null.
        /// </summary>
        protected override void OnTerminating()
        {
            base.OnTerminating();

            InstallingGame.StateMachineStateChanged -= new StateMachineStateChangedEventHandler(InstallingGame_StateMachineStateChanged);
        }

        void InstallingGame_StateMachineStateChanged(object sender, StateMachineStateChangedEventArgs args)
        {
        }

        public void Run(WindowWorkspaceExSkin parentWorkspace, bool showInstallProgress)
        {
            m_showInstallProgress = showInstallProgress;

            m_parentWorkspace = parentWorkspace;
            // AddNew builds the view through the object builder, so injection on it runs here and
            // can read the game that Initialize put into State.
            m_installingView = Items.AddNew<InstallingGameView>("InstallingGameView");

            m_parentWorkspace.Show(m_installingView);
        }

        protected override void OnTerminated()
        {
            base.OnTerminated();

            if (m_installingView != null && !m_installingView.IsDisposed)
            {
                m_installingView.Dispose();
            }
        }

        /// <summary>
        /// Does nothing before Run. Otherwise it finds the form hosting the view and restores,
        /// shows and activates it through Invoke, so the work runs on that form's UI thread even
        /// when called from another thread.
        /// </summary>
        public void Show()
        {
            if (m_parentWorkspace != null)
            {
                System.Windows.Forms.Form actualWindow = ((WindowWorkspaceExSkin)m_parentWorkspace).Windows[m_installingView];

                MethodInvoker action = delegate
                {
                    actualWindow.WindowState = FormWindowState.Normal;
                    actualWindow.Show();
                    actualWindow.Activate();
                    actualWindow.BringToFront();
                };
                actualWindow.Invoke(action);
            }
        }
    }
}
