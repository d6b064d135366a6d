namespace TALNOVIO.Launcher.WorkItems.UninstallingGame {
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;

    using TALNOVIO.Launcher.GameItems;

    /// <summary>
    /// Runs the uninstall dialog for one game. The game is published in State under
    /// "UninstallingGame", where the view and its panels receive it by injection.
    /// </summary>
    public class UninstallingGameWorkItem : WorkItem {
        public class StateConstants {
            public const string UninstallingGame = "UninstallingGame";
        }

        IWorkspace m_parentWorkspace;
        UninstallingGameView m_uninstallingView;

        /// <summary>
        /// Must run before Run, because the view is injected with the game from State.
        /// </summary>
        public void Initialize(GameItem uninstallingGame) {
            this.State[StateConstants.UninstallingGame] = uninstallingGame;
        }

        public void Run(IWorkspace parentWorkspace) {
            this.m_parentWorkspace = parentWorkspace;
            this.m_uninstallingView = this.Items.AddNew<UninstallingGameView>("UninstallingGameView");

            this.m_parentWorkspace.Show(this.m_uninstallingView);
        }

        /// <summary>
        /// The view may already be disposed by its window closing, so it is disposed here only
        /// when still alive.
        /// </summary>
        protected override void OnTerminated() {
            base.OnTerminated();

            if (this.m_uninstallingView != null && !this.m_uninstallingView.IsDisposed) {
                this.m_uninstallingView.Dispose();
            }
        }
    }
}
