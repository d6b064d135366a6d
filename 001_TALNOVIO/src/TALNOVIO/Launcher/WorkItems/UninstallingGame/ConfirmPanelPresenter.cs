/*
 * Presents the confirmation step of a single-game uninstall: when the view is ready it shows the
 * game's display name and a warning naming its install directory, and Close ends the owning work
 * item.
 */
namespace TALNOVIO.Launcher.WorkItems.UninstallingGame {
    using Microsoft.Practices.CompositeUI;
    using TALNOVIO.CABUtilities;
    using TALNOVIO.Launcher.GameItems;
    using TALNOVIO.Launcher.Resources;

    public class ConfirmPanelPresenter : Presenter<ConfirmPanel, UninstallingGameWorkItem> {
        GameItem m_gameItem;

        public ConfirmPanelPresenter(ConfirmPanel parentView, UninstallingGameWorkItem workItem, GameItem gameItem)
            : base(parentView, workItem)
        {
            this.m_gameItem = gameItem;
        }

        public void Close() {
            WorkItem.Terminate();
        }

        public override void OnViewReady() {
            base.OnViewReady();

            // Both texts come from the game passed at construction, not from work item state.
            this.View.MainText = SR.UninstallWillBeUninstalled(this.m_gameItem.DisplayName);
            this.View.WarningText = SR.UninstallWarningFolderWillBeDeleted(this.m_gameItem.CurrentInstallDirectory);
        }
    }
}
