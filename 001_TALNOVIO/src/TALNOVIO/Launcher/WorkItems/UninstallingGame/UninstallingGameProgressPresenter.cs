/*
 * Presenter for the uninstall progress panel; all progress reporting is inherited from
 * HumbleGameProgressPresenter, and this class adds only Close, which terminates the owning work
 * item.
 */
namespace TALNOVIO.Launcher.WorkItems.UninstallingGame {
    using TALNOVIO.Launcher.GameItems;

    public class UninstallingGameProgressPresenter : HumbleGameProgressPresenter<UninstallingProgressPanel, UninstallingGameWorkItem> {
        public UninstallingGameProgressPresenter(UninstallingProgressPanel parentView, UninstallingGameWorkItem workItem, GameItem gameItem)
            : base(parentView, workItem, gameItem)
        {
        }

        public void Close() {
            this.WorkItem.Terminate();
        }

    }
}
