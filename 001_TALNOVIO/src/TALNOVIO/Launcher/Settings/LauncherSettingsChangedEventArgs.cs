using System;

namespace TALNOVIO.Launcher.Settings
{
    /// <summary>
    /// LauncherSettingsChangedEventArgs
    /// EventArgs based object used to contain information about the LauncherSetting 
    /// change
    /// </summary>
    public class LauncherSettingsChangedEventArgs
        : EventArgs
    {
        /// <summary>
        /// This is set only in the constructor, so every handler sees the value the raiser passed
        /// in.
        /// </summary>
        private bool m_restartRequired;

        /// <summary>
        /// Property getter for whether or not the setting caused a change
        /// that requires the launcher to restart
        /// </summary>
        public bool RestartRequired
        {
            get { return m_restartRequired; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="restartRequired">Was a restart required?</param>
        public LauncherSettingsChangedEventArgs(
            bool restartRequired)
        {
            m_restartRequired = restartRequired;
        }
    }

}
