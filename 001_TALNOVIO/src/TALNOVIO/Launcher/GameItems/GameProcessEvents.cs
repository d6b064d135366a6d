using System;

using TALNOVIO.Logging;

namespace TALNOVIO.Launcher.GameItems
{
    #region Event Handler delegates

    /// <summary>
    /// Handler to use for GameProcess events.
    /// </summary>
    /// <param name="sender">Object sending the event</param>
    /// <param name="args">Additional EventArgs for the event</param>
    public delegate void GameProcessEventHandler(object sender, GameProcessEventArgs args);

    #endregion
}
