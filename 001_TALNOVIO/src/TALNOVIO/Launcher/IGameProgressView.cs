/*
 * Lets a view watch a progress notifier, show the currently valid commands with fallback text, and
 * show the state's status.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher
{
    public interface IGameProgressView
    {
        Utilities.IProgressNotifier WatchedProgressNotifier { get; set; }

        void SetValidCommands(IList<GameItems.Command> validCommands, string fallbackText);
        void SetStateStatus(GameItems.GameItemState.Status newStatus);
    }
}
