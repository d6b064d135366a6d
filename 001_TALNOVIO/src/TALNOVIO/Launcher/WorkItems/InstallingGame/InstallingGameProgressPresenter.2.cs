/*
 * Keeps the game being installed next to the progress view and work item handed to the base
 * presenter; nothing shown here reads the stored game.
 */
using Microsoft.Practices.CompositeUI;
using TALNOVIO.CABUtilities;
using TALNOVIO.Launcher.GameItems;

namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
    public class InstallingGameProgressPresenter : Presenter<IHumbleGameProgressView, WorkItem>
    {
        private GameItem mp_installingGame;

        public InstallingGameProgressPresenter(IHumbleGameProgressView parentView, WorkItem workItem, GameItem installingGame)
            : base(parentView, workItem)
        {
            mp_installingGame = installingGame;
        }
    }
}
