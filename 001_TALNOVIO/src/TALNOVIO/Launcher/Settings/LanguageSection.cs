/*
 * Config section holding an optional UI culture override, which raises LanguageChanged when a set
 * actually changes the stored value.
 */
using System;
using System.Configuration;

namespace TALNOVIO.Launcher.Settings
{
    public class LanguageSection : ConfigurationSection
    {
        private event EventHandler m_LanguageChanged;

        public LanguageSection()
        {
        }

        public event EventHandler LanguageChanged { add { m_LanguageChanged += value; } remove { m_LanguageChanged -= value; } }

        [ConfigurationProperty("UICulture")]
        public string UICultureOverride
        {
            get { return (string)base["UICulture"]; }
            set
            {
                // Setting the value already stored raises nothing. The event fires only after the
                // new value is stored, so handlers read the new value.
                if ((string)base["UICulture"] != value)
                {
                    base["UICulture"] = value;
                    if (m_LanguageChanged != null)
                    {
                        m_LanguageChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

    }
}
