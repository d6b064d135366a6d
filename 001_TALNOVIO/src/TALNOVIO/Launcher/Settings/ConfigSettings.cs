/*
 * Configuration section exposing one string attribute, ConfigurationGroup, which is read and
 * written through the base ConfigurationSection's property indexer.
 */
using System.Configuration;

namespace TALNOVIO.Launcher.Settings
{
    public class ConfigSettings : ConfigurationSection
    {
        public ConfigSettings()
            : base()
        {
        }

        #region Public Properties
        [ConfigurationProperty("ConfigurationGroup")]
        public string ConfigurationGroup
        {
            get
            {
                return (string)this["ConfigurationGroup"];
            }
            set
            {
                this["ConfigurationGroup"] = value;
            }
        }
        #endregion
    }
}
