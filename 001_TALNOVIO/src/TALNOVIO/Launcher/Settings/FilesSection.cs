/*
 * Config section that names the games file and its addendum, each with a default filename, and
 * resolves them to full paths. Relative names are resolved against the directory of the currently
 * loaded configuration group.
 */
using System.Configuration;
using System.IO;

namespace TALNOVIO.Launcher.Settings
{
    public class FilesSection : ConfigurationSection
    {

        public FilesSection()
        {
        }

        [ConfigurationProperty("GamesFile", DefaultValue = "Games.xml")]
        public string GamesFile
        {
            get { return (string)base["GamesFile"]; }
            set { base["GamesFile"] = value; }
        }


        [ConfigurationProperty("GamesAddendum", DefaultValue = "GamesAddendum.xml")]
        public string GamesAddendum
        {
            get { return (string)base["GamesAddendum"]; }
            set { base["GamesAddendum"] = value; }
        }


        /// <summary>
        /// Returns GamesFile unchanged if it is rooted; otherwise it is combined with
        /// LauncherConfigurationManager.LoadedConfigurationGroup.DirectoryName, which must already
        /// be loaded. For example, the default Games.xml becomes the group directory plus
        /// Games.xml.
        /// </summary>
        public string GetRootedGamesFile()
        {
            string rootedFile = null;

            if (Path.IsPathRooted(GamesFile))
            {
                rootedFile = GamesFile;
            }
            else
            {
                rootedFile = Path.Combine(LauncherConfigurationManager.LoadedConfigurationGroup.DirectoryName, GamesFile);
            }

            return rootedFile;
        }

        /// <summary>
        /// Resolves the addendum the same way, so the default GamesAddendum.xml also lands in the
        /// group directory.
        /// </summary>
        public string GetRootedAddendumFile()
        {
            string rootedFile = null;

            if (Path.IsPathRooted(GamesAddendum))
            {
                rootedFile = GamesAddendum;
            }
            else
            {
                rootedFile = Path.Combine(LauncherConfigurationManager.LoadedConfigurationGroup.DirectoryName, GamesAddendum);
            }

            return rootedFile;
        }

    }

}
