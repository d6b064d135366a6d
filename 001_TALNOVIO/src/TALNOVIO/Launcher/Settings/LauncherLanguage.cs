namespace TALNOVIO.Launcher.Settings
{
    /// <summary>
    /// Used to close off valid Language options in config files.
    /// </summary>
    public enum LauncherLanguage
    {
        /// <summary>
        /// English language.
        /// </summary>
        en = 0,

        /// <summary>
        /// French language.
        /// </summary>
        fr,
        
        /// <summary>
        /// German language.
        /// </summary>
        de,

        /// <summary>
        /// Spanish language.
        /// </summary>
        es,


        /// <summary>
        /// Japanese language.
        /// </summary>
        ja

    }
}
