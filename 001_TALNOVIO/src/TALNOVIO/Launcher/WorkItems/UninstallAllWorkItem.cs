/*
 * Uninstalls a batch of games at once and terminates itself once every started uninstall has
 * finished. Initialize must be called before the run starts, because OnRunStarted reads the stored
 * list. When the run starts it logs a metric on the root launcher work item, picks the games that
 * can be uninstalled, counts them and forces each uninstall. The state-change handler counts down
 * as each game leaves UninstallingState and terminates at zero.
 */
namespace TALNOVIO.Launcher.WorkItems {
    using System.Collections.Generic;

    using Microsoft.Practices.CompositeUI;
    using TALNOVIO.Launcher.GameItems;
    using TALNOVIO.Launcher.StateMachine;

    class UninstallAllWorkItem : WorkItem {
        ICollection<GameItem> m_gameItemList;
        int m_uninstallCounter;
        object m_syncRoot;

        public void Initialize(ICollection<GameItem> gameItemList) {
            this.m_syncRoot = new object();
            this.m_gameItemList = gameItemList;
        }

        protected override void OnRunStarted() {
            LauncherWorkItem parentLauncherWorkItem = RootWorkItem as LauncherWorkItem;
            if (parentLauncherWorkItem != null) {
                parentLauncherWorkItem.MetricsLogger.LauncherUninstallAll();
            }

            List<GameItem> gameItemsThatCanBeUninstalled = new List<GameItem>();
            foreach (GameItem gi in this.m_gameItemList) {
                // Both the launcher flag and an uninstall-capable current state are required; the
                // counter ends equal to the number of games selected here.
                if (gi.CanBeUninstalledThroughLauncher && gi.CurrentGameState is GameItem.ICanUninstallState) {
                    gameItemsThatCanBeUninstalled.Add(gi);
                    this.m_uninstallCounter++;
                }
            }

            // With nothing to uninstall the work item ends at once; the loop below then runs over
            // an empty list.
            if (this.m_uninstallCounter == 0) {
                this.Terminate();
            }
            foreach (GameItem gi in gameItemsThatCanBeUninstalled) {
                GameItem.ICanUninstallState canUninstallState = gi.CurrentGameState as GameItem.ICanUninstallState;
                if (canUninstallState != null) {
                    // Subscribing before ForceUninstall means a state change raised during that
                    // call is still counted.
                    gi.StateMachineStateChanged += new StateMachineStateChangedEventHandler(gameItem_StateMachineStateChanged);
                    canUninstallState.ForceUninstall();
                }
            }

            base.OnRunStarted();
        }

        void gameItem_StateMachineStateChanged(object sender, StateMachineStateChangedEventArgs args) {
            // Only a transition out of UninstallingState counts as a finished game: with three
            // games the counter goes 3, 2, 1, 0 and terminates on the third.
            if (args.OldState is GameItem.UninstallingState) {
                this.m_uninstallCounter--;

                if (this.m_uninstallCounter == 0) {
                    lock (this.m_syncRoot) {
                        // Checking the status under the lock keeps a second caller from
                        // terminating an already terminated work item.
                        if (this.Status != WorkItemStatus.Terminated) {
                            this.Terminate();
                        }
                    }
                }
            }
        }
    }
}
