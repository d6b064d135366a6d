/*
 * Drives the uninstall dialog's button bar: the confirm panel is shown first, and Next forces the
 * uninstall and switches to the progress panel. The game is always read from the work item's State
 * under "UninstallingGame". Cancel, a failed Next, or disposal of the view all end the work item.
 */
namespace TALNOVIO.Launcher.WorkItems.UninstallingGame {
    using System;
    using Microsoft.Practices.CompositeUI;

    using TALNOVIO.Launcher.GameItems;
    using TALNOVIO.Launcher.Resources;
    using TALNOVIO.CABUtilities;

    public class UninstallingGamePresenter : Presenter<UninstallingGameView, UninstallingGameWorkItem> {

        /// <summary>
        /// Read from State on every access, so this yields null if the key is missing or holds
        /// something other than a GameItem.
        /// </summary>
        protected GameItem UninstallingGame {
            get {
                return this.WorkItem.State["UninstallingGame"] as GameItem;
            }
        }

        public UninstallingGamePresenter(UninstallingGameView parentView, UninstallingGameWorkItem workItem, GameItem gameItem)
            : base(parentView, workItem)
        {
            parentView.Disposed += new EventHandler(View_Disposed);
            parentView.buttonBack.Click += new EventHandler(buttonBack_Click);
            parentView.buttonNext.Click += new EventHandler(buttonNext_Click);
            parentView.buttonCancel.Click += new EventHandler(buttonCancel_Click);
        }

        public override void OnViewReady() {
            base.OnViewReady();

            // Back is both hidden and disabled, and its click handler does nothing.
            this.View.buttonBack.Visible = false;
            this.View.buttonBack.Enabled = false;

            this.View.buttonNext.Enabled = true;
            this.View.buttonCancel.Enabled = true;

            this.View.ShowConfirmView();
        }

        void buttonCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        void buttonNext_Click(object sender, EventArgs e) {
            // The game must still be in an uninstall-capable state when Next is clicked; if not,
            // the user is told and the dialog closes without uninstalling.
            GameItem.ICanUninstallState canUninstallState = this.UninstallingGame.CurrentGameState as GameItem.ICanUninstallState;
            if (canUninstallState != null) {
                canUninstallState.ForceUninstall();

                // After the uninstall starts, Next and Cancel are disabled so neither can be
                // pressed again while the progress panel is shown.
                this.View.buttonNext.Enabled = false;
                this.View.buttonCancel.Enabled = false;

                this.View.ShowUninstallProgressView();
            } else {
                LauncherMessageBox.Show(SR.UninstallCantBeUninstalledRightNow(this.UninstallingGame.DisplayName));
                this.Close();
            }
        }

        void buttonBack_Click(object sender, EventArgs e) {
        }

        public void Close() {
            this.WorkItem.Terminate();
        }

        void View_Disposed(object sender, EventArgs e) {
            // Guards against terminating again when the work item has already ended, for example
            // through Close.
            if (WorkItem.Status != WorkItemStatus.Terminated) {
                WorkItem.Terminate();
            }
        }
    }    
}
