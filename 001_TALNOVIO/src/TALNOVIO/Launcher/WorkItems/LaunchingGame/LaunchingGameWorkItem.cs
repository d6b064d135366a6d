using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.StateMachine;
using TALNOVIO.Logging;

namespace TALNOVIO.Launcher.WorkItems.LaunchingGame
{
    /// <summary>
    /// Work item for launching a game
    /// </summary>
    public class LaunchingGameWorkItem : Microsoft.Practices.CompositeUI.WorkItem
    {
        protected enum WindowState { PreparingToLaunch, Launching }

        GameItem m_launchingGame;
        TALNOVIO.CABUtilities.WindowWorkspaceEx m_parentWorkspace;
        LaunchingGameView m_launchingGameView;
        PreparingToLaunchGameView m_preparingToLaunchGameView;
        bool m_wasEverActivated = false;
        public bool WasEverActivated { get { return m_wasEverActivated; } }

        WindowState m_windowState = WindowState.PreparingToLaunch;

        /// <summary>
        /// Well known state variable names.
        /// </summary>
        public class StateConstants
        {
            /// <summary>
            /// State variable name for launching game
            /// </summary>
            public const string LaunchingGame = "LaunchingGame";
        }


        #region Public properties

        /// <summary>
        /// The game being launched.
        /// </summary>
        public GameItem LaunchingGame
        {
            get
            {
                return m_launchingGame;
            }
            protected set
            {
                // The state entry is written only when the game actually changes, so assigning the
                // same game twice leaves State untouched.
                if( m_launchingGame != value )
                {
                    m_launchingGame = value;
                    // Other parts of the work item can read the game from State under this
                    // well-known key.
                    State[StateConstants.LaunchingGame] = m_launchingGame;
                }
            }
        }

        /// <summary>
        /// The parent workspace which hosts this window
        /// </summary>
        public TALNOVIO.CABUtilities.WindowWorkspaceEx ParentWorkspace
        {
            get
            {
                return m_parentWorkspace;
            }
        }

        public PreparingToLaunchGameView PrepareGameLaunchView
        {
            get
            {
                return this.m_preparingToLaunchGameView;
            }
        }

        public LaunchingGameView launchingGameView
        {
            get
            {
                return this.m_launchingGameView;
            }
        }

        public bool ShouldLaunchWhenUpdateComplete
        {
            get
            {
                // While the preparing view is current this always reports true, without consulting
                // the launching view.
                if (this.m_windowState == WindowState.PreparingToLaunch)
                {
                    return true;
                }
                return this.m_launchingGameView.ShouldLaunchWhenUpdateComplete;
            }
            set
            {

                // Before Run has created the views the value is dropped rather than stored.
                if (this.m_launchingGameView != null)
                {
                    this.m_launchingGameView.ShouldLaunchWhenUpdateComplete = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Initializes the work item with the game to be launched.
        /// </summary>
        public void Initialize(GameItem launchingGame)
        {
            this.LaunchingGame = launchingGame;
            // Initialize must run before Run or DetermineAppropriateView, since both read
            // LaunchingGame without a null check.
            this.LaunchingGame.StateMachineStateChanged += new StateMachineStateChangedEventHandler(LaunchingGame_StateMachineStateChanged);
            this.LaunchingGame.PropertyChanged += new PropertyChangedEventHandler(LaunchingGame_PropertyChanged);
        }

        void LaunchingGame_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "CurrentInstallDirectory":
                {
                    // If the install directory changed, then this is most likely a background install directory change.
                    // So if the Launching game view is up, then we need to shut it down so that it doesn't refresh as well.  
                    // The App.OnCurrentInstallDirectoryChanged method will eventually re-launch the game after the install directory
                    // is finished.
                    try
                    {
                        Logger.LogInformation("The CurrentInstallDirectory just changed while the LaunchingGameView was up... Terminating the LaunchingGameView.");
                        // Terminating unsubscribes from this event in OnTerminating, so no further
                        // changes reach this handler afterwards.
                        this.Terminate();
                    }
                    catch (Exception ex)
                    {
                        // A failure to terminate is logged and swallowed so the game's property
                        // change notification still completes.
                        Logger.LogAndSwallowException("Could not shut down LaunchingGameView when the CurrentInstallDirectory changed.", ex);
                    }
                    break;
                }
                default:
                {
                    // Do nothing
                    break;
                }
            }
        }

        /// <summary>
        /// Called when the work item is being terminated.  Allows you to perform end of life processing.
        /// </summary>
        /// <remarks>
        /// Note to inheritors: If you override this then it is recommended that you call the base method first in your method implementation.
        /// </remarks>
        protected override void OnTerminating()
        {
            base.OnTerminating();

            // Unsubscribe events from state machine.
            this.LaunchingGame.StateMachineStateChanged -= new StateMachineStateChangedEventHandler(LaunchingGame_StateMachineStateChanged);
            // A fresh delegate over the same method compares equal, so this removes the handler
            // added in Initialize.
            this.LaunchingGame.PropertyChanged -= new PropertyChangedEventHandler(LaunchingGame_PropertyChanged);
        }

        /// <summary>
        /// Monitors the game state.  When an update starts, the LaunchingGameView is shown
        /// instead of the PreparingToLaunchGameView.  
        /// </summary>
        void LaunchingGame_StateMachineStateChanged(object sender, StateMachineStateChangedEventArgs args)
        {
            // Switching only happens once, from preparing to launching; once in the launching
            // state further transitions are ignored here.
            if (this.m_windowState == WindowState.PreparingToLaunch)
            {
                if ((args.NewState is GameItem.ReadyToDownloadUpdatesState) ||
                    (args.NewState is GameItem.DownloadingUpdatesState) ||
                    (args.NewState is GameItem.ReadyToApplyUpdatesState) ||
                    (args.NewState is GameItem.ApplyingUpdatesState) ||
                    (args.NewState is GameItem.InstallingState))
                {
                    // The preparing view is hidden only if the workspace already holds it; the
                    // launching view is shown even if it never was, as Show adds it.
                    if (this.m_parentWorkspace.SmartParts.Contains(this.m_preparingToLaunchGameView))
                    {
                        this.m_parentWorkspace.Hide(this.m_preparingToLaunchGameView);
                    }

                    // The mode is switched before showing, so ShouldLaunchWhenUpdateComplete and
                    // GetCurrentView already refer to the launching view.
                    this.m_windowState = WindowState.Launching;

                    this.m_parentWorkspace.Show(this.m_launchingGameView);
                }
                else if (args.NewState is GameItem.LaunchingState)
                {
                    // Reaching the launching state only hides the preparing view; the mode stays
                    // PreparingToLaunch.
                    if (this.m_parentWorkspace.SmartParts.Contains(this.m_preparingToLaunchGameView))
                    {
                        this.m_parentWorkspace.Hide(this.m_preparingToLaunchGameView);
                    }
                }
            }
        }

        #region Run

        public void Run(WindowWorkspaceExSkin parentWorkspace, bool allowLaunchIfReady, bool forceLaunchWhenReady)
        {
            this.m_parentWorkspace = parentWorkspace;
            // Both views are created here, so Run must come before any show, switch or view
            // property that expects them.
            this.m_launchingGameView = base.Items.AddNew<LaunchingGameView>("LaunchingGameView");
            // This is set before any view is shown, so the launching view already has it when it
            // first appears.
            this.m_launchingGameView.ForceLaunchWhenReady = forceLaunchWhenReady;
            this.m_preparingToLaunchGameView = base.Items.AddNew<PreparingToLaunchGameView>("PreparingToLaunchGameView");
            DetermineAppropriateView(allowLaunchIfReady);
        }



        private void DetermineAppropriateView(bool allowLaunchIfReady)
        {
            bool showPrepareGameLaunchView = false;

            // When launching is not allowed the launching view is always chosen, whatever the game
            // state.
            if (allowLaunchIfReady)
            {
                // If we're installing, then show the LaunchingGameView, no matter what 
                // CurrentState says.
                if (this.LaunchingGame.IsInstalling)
                {
                    showPrepareGameLaunchView = false;
                }
                else
                {
                    // A game that cannot be patched has no updates to wait for, so it goes
                    // straight to the preparing view.
                    if (!this.LaunchingGame.IsPatchable)
                    {
                        showPrepareGameLaunchView = true;
                    }
                    else if ((this.LaunchingGame.CurrentGameState is GameItem.ReadyToPlayPatchableState) ||
                             (this.LaunchingGame.CurrentGameState is GameItem.ErrorState) ||
                             (this.LaunchingGame.CurrentGameState is GameItem.CheckingForUpdatesState) ||
                             (this.LaunchingGame.CurrentGameState is GameItem.ReadyToCheckForUpdatesState))
                    {
                        showPrepareGameLaunchView = true;
                    }
                }
            }

            if (showPrepareGameLaunchView)
            {
                // If the game is ready to play, the hide the LaunchingGameView and just show the
                // PreparingToLaunchGameView.
                ShowAppropriateView(WindowState.PreparingToLaunch);
            }
            else
            {
                ShowAppropriateView(WindowState.Launching);
            }
        }

        protected void ShowAppropriateView(WindowState windowState)
        {
            // The mode is stored first so GetCurrentView matches the view being shown, even if
            // showing fails.
            this.m_windowState = windowState;

            // Unsubscribe from old event handler in case there was one
            if (this.m_parentWorkspace.Windows.ContainsKey(this.m_preparingToLaunchGameView))
            {
                // The resize handler is removed from both windows before one is re-added, so
                // repeated calls never attach it twice.
                this.m_parentWorkspace.Windows[this.m_preparingToLaunchGameView].Resize -= Workspace_Resize;
            }
            if (this.m_parentWorkspace.Windows.ContainsKey(this.m_launchingGameView))
            {
                this.m_parentWorkspace.Windows[this.m_launchingGameView].Resize -= Workspace_Resize;
            }

            switch (windowState)
            {
                case WindowState.PreparingToLaunch:
                    // The other view is hidden before this one is shown, so only one of the two
                    // windows is visible at a time.
                    if (this.m_parentWorkspace.SmartParts.Contains(this.m_launchingGameView))
                    {
                        this.m_parentWorkspace.Hide(this.m_launchingGameView);
                    }

                    this.m_parentWorkspace.Show(this.m_preparingToLaunchGameView);
                    // The window exists only after Show, so the handler has to be attached after
                    // it.
                    this.m_parentWorkspace.Windows[this.m_preparingToLaunchGameView].Resize += new EventHandler(Workspace_Resize);
                    break;

                case WindowState.Launching:
                    if (this.m_parentWorkspace.SmartParts.Contains(this.m_preparingToLaunchGameView))
                    {
                        this.m_parentWorkspace.Hide(this.m_preparingToLaunchGameView);
                    }

                    this.m_parentWorkspace.Show(this.m_launchingGameView);
                    this.m_parentWorkspace.Windows[this.m_launchingGameView].Resize += new EventHandler(Workspace_Resize);
                    break;

                default:
                    // Reached only with a value outside the enum, such as a cast integer.
                    throw new Exception("Unexpected");
            }
        }

        protected Control GetCurrentView()
        {
            switch (this.m_windowState)
            {
                case WindowState.PreparingToLaunch:
                    return this.m_preparingToLaunchGameView;
                case WindowState.Launching:
                    return this.m_launchingGameView;
                default:
                    throw new Exception("Unexpected");
            }
        }

        /// <summary>
        /// If the window is minimized, then deactivate the work item.  The work item
        /// should not be running the updates and such in the background telling it to
        /// pop up when we get complete.
        /// </summary>
        private void Workspace_Resize(object sender, EventArgs e)
        {
            // The cast assumes the resize came from a workspace window Form, which is the only
            // source this handler is attached to.
            Form window = (Form)sender;
            if (window.WindowState == FormWindowState.Minimized)
            {
                // Minimising pauses the work item rather than ending it; Show can bring the window
                // back.
                this.Deactivate();
            }
        }


        protected override void OnActivated()
        {
            base.OnActivated();

            // The flag is never cleared, so it records any activation since creation, even after
            // deactivation.
            this.m_wasEverActivated = true;
        }

        protected override void OnTerminated()
        {
            base.OnTerminated();

            // Disposal is guarded because Run may never have created the views, or the workspace
            // may have disposed them already.
            if ((this.m_launchingGameView != null) && (!this.m_launchingGameView.IsDisposed))
            {
                this.m_launchingGameView.Dispose();
            }

            if ((this.m_preparingToLaunchGameView != null) && (!this.m_preparingToLaunchGameView.IsDisposed))
            {
                this.m_preparingToLaunchGameView.Dispose();
            }
        }



        public void Show()
        {
            if (this.ParentWorkspace != null)
            {
                WindowWorkspaceExSkin temp = (WindowWorkspaceExSkin)ParentWorkspace;
                // This looks up the window of the current view, so it assumes Run has shown that
                // view in this workspace.
                Form actualWindow = temp.Windows[this.GetCurrentView()];

                MethodInvoker windowAction = new MethodInvoker(delegate()
                {
                    // Restoring from minimised comes first, since Activate and BringToFront do not
                    // un-minimise a window.
                    actualWindow.WindowState = FormWindowState.Normal;
                    actualWindow.Show();
                    actualWindow.Activate();
                    actualWindow.BringToFront();
                });

                // Invoke runs the restore on the window's UI thread, so Show can be called from
                // other threads; the caller blocks until it finishes.
                actualWindow.Invoke(windowAction);
            }
        }

        public void Show(bool allowToLaunchIfReady)
        {
            // The view is chosen again from the current game state before the window is brought
            // forward.
            this.DetermineAppropriateView(allowToLaunchIfReady);
            this.Show();
        }

        #endregion

        public void LaunchGame()
        {
            // Forcing a run works only in states that support it; in any other state this does
            // nothing.
            if (this.LaunchingGame.CurrentState is GameItem.ICanRunState)
            {
                ((GameItem.ICanRunState)this.LaunchingGame.CurrentState).ForceRun();
            }
        }
        
    }
}
