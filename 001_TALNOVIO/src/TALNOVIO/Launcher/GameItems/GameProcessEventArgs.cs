/*
 * Event data that pairs a GameItem with a System.Diagnostics.Process. Both are set once in the
 * constructor and exposed read-only.
 */
using System;
using System.Diagnostics;

namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Summary description for GameProcessEventArgs.
    /// </summary>
    public class GameProcessEventArgs : EventArgs
    {
        #region Fields
        private GameItem m_game;
        private Process m_process;
        #endregion

        #region Properties

        public GameItem Game
        {
            get { return m_game; }
        }

        public Process ActualProcess
        {
            get { return m_process; }
        }
        #endregion Properties

        /// <summary>
        /// Neither argument is checked, so either property may return null.
        /// </summary>
        public GameProcessEventArgs(GameItem game, Process process)
        {
            m_game = game;
            m_process = process;
        }
    }
}
