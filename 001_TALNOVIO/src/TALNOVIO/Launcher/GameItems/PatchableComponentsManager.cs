/*
 * Builds one PatchableComponent per entry in the game's component data and works out each
 * component's necessity from INI files in the install directory. RefreshComponentNecessity
 * snapshots the current necessities and resets them all to Unknown. If the game is installed, it
 * then runs two executable-specific fix-ups that may write a localization INI. After that it reads
 * a Necessity key from each section of the listed config files whose name matches a component ID.
 * It returns whether any necessity differs from the snapshot. The constructor builds the
 * components and then performs a first refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using IniHandler;
using TALNOVIO.Patcher;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.Data;
using TALNOVIO.Launcher.SmartParts;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Launcher.Settings;
using System.Text;

namespace TALNOVIO.Launcher.GameItems
{
    class PatchableComponentsManager
    {
        private GameItem m_parentGame;

        #region IPatchable Members

        /// <summary>
        /// Null when no component data was supplied; otherwise one entry per component in data
        /// order, which the index-based comparison in DoesCurrentNecessityDiffer relies on.
        /// </summary>
        private PatchableComponent[] m_patchableComponents = null;
        private GameEntryTypePatchDataComponentsData m_componentsData = null;

        /// <summary>
        /// Expose the implementation of IPatchable.PatchableComponents
        /// </summary>
        public TALNOVIO.Launcher.GameItems.PatchableComponent[] PatchableComponents
        {
            get { return m_patchableComponents; }
        }

        #endregion //IPatchable Members

        public PatchableComponentsManager(GameItem parentGame, GameEntryTypePatchDataComponentsData componentsData)
        {
            this.m_parentGame = parentGame;
            this.m_componentsData = componentsData;

            // The components must exist before the first refresh, because the refresh iterates
            // them.
            this.CreatePatchableComponents();
            this.RefreshComponentNecessity();
        }

        /// <summary>
        /// Compares the necessity of the components to determine
        /// if the current setting of necessities are different
        /// than the provided ones.
        /// </summary>
        /// 
        /// <exception cref="ArgumentException">thrown when the previousNecessities does not have the same
        /// number of elements as the m_patchableComponents</exception>
        protected bool DoesCurrentNecessityDiffer(List<ComponentNecessity> previousNecessities)
        {
            // The list must be the snapshot RefreshComponentNecessity took of these same
            // components, in the same order, because the comparison is by position.
            if (this.m_patchableComponents.Length != previousNecessities.Count)
            {
                throw new ArgumentException("Expected previousNecessities to have the same number of elements as m_patchableComponents", "previousNecessities");
            }

            // Returns true at the first index whose value changed. For example, a component that
            // was anything other than Unknown and whose section is absent this time stays Unknown,
            // so the result is true.
            for (int i = 0; i < m_patchableComponents.Length; i++)
            {
                PatchableComponent currentComponent = m_patchableComponents[i];
                ComponentNecessity previousNecessity = previousNecessities[i];
                if (currentComponent.Necessity != previousNecessity)
                {
                    return true;
                }
            }

            return false;
        }

        public bool RefreshComponentNecessity()
        {
            List<ComponentNecessity> previousNecessities = new List<ComponentNecessity>();

            // Resetting first means a component whose section no longer appears in any config file
            // ends as Unknown instead of keeping its old value.
            foreach (PatchableComponent patchableComponent in m_patchableComponents)
            {
                previousNecessities.Add(patchableComponent.Necessity);
                patchableComponent.Necessity = ComponentNecessity.Unknown;
            }

            // For an uninstalled game every necessity stays Unknown, so the result is true
            // whenever any component previously held another value.
            if (false == m_parentGame.IsInstalled)
            {
                return DoesCurrentNecessityDiffer(previousNecessities);
            }

            // The fix-ups run before the config files are read, so an INI they create is read in
            // the same pass if it is one of the listed config files.
            SpecialCase_TabulaRasaFixUp();

            SpecialCase_AionFixUp();

            // Names are combined with the install directory. Missing files are skipped, and an
            // exception while reading one file is logged and swallowed so the remaining files are
            // still read.
            foreach (string configFile in m_componentsData.ConfigFiles)
            {
                try
                {
                    string configFileFull = Path.Combine(m_parentGame.CurrentInstallDirectory, configFile);

                    if (false == File.Exists(configFileFull))
                    {
                        continue;
                    }

                    IniHandler.IniHandler aFileHandler = new IniHandler.IniHandler(configFileFull);
                    string[] sections = aFileHandler.ReadSections();

                    // Names are matched to IDs case-sensitively. A later section or file naming
                    // the same component overwrites the earlier value, and unmatched sections only
                    // produce a warning.
                    foreach (string componentName in sections)
                    {
                        PatchableComponent patchableComponent = GetComponentByName(componentName);
                        if (null != patchableComponent)
                        {
                            patchableComponent.Necessity = ReadValue(componentName, aFileHandler);
                            continue;
                        }
                        else
                        {
                            Logger.LogWarning(String.Format("Could not find component {0} for {1} in {2}", componentName, m_parentGame.ID, configFile));
                        }
                    }
                }
                catch (Exception someException)
                {
                    Logger.LogAndSwallowException(someException);
                }
            }//end of foreach loop

            return DoesCurrentNecessityDiffer(previousNecessities);
        }

        /////////////////////////////////////////////////////////////////
        // SpecialCase_AionFixUp
        //
        /////////////////////////////////////////////////////////////////
        private void SpecialCase_AionFixUp()
        {
            // Acts only for one executable path, compared case-insensitively, on an installed game
            // whose localization INI does not exist yet.
            if (false == m_parentGame.ExecutableFilename.Equals(@"bin32\aion.bin", StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            if (false == m_parentGame.IsInstalled)
            {
                return;
            }

            string localizationIni =
                Path.Combine(m_parentGame.CurrentInstallDirectory, @"L10N\components\LocalizationComponents.ini");

            if (File.Exists(localizationIni))
            {
                return;
            }

            if (false == Directory.Exists(m_parentGame.CurrentInstallDirectory + @"\L10N"))
            {
                Directory.CreateDirectory(m_parentGame.CurrentInstallDirectory + @"\L10N");
            }

            if (false == Directory.Exists(m_parentGame.CurrentInstallDirectory + @"\L10N\components"))
            {
                Directory.CreateDirectory(m_parentGame.CurrentInstallDirectory + @"\L10N\components");
            }

            // The en, de and fr UI languages map to a fixed language name for
            // BuildLanguageINIFile. Any other language opens a modal LanguageForm, so a refresh
            // can wait on user input here.
            LauncherLanguage launcherLanguage = GlobalizationUtilities.GetLauncherLanguage(LauncherConfigurationManager.CurrentUICulture);
            if (launcherLanguage == LauncherLanguage.en)
            {
                LanguageForm.BuildLanguageINIFile(localizationIni, "English");
            }
            else if (launcherLanguage == LauncherLanguage.de)
            {
                LanguageForm.BuildLanguageINIFile(localizationIni, "German");
            }
            else if (launcherLanguage == LauncherLanguage.fr)
            {
                LanguageForm.BuildLanguageINIFile(localizationIni, "French");
            }
            else
            {
                LanguageForm languageForm = new LanguageForm(localizationIni);
                languageForm.ShowDialog();
            }

            return;
        }//end of SpecialCase_AionFixUp

        /// <summary>
        /// Acts only for one executable name on an installed game whose localization INI is
        /// missing. It writes that INI with fixed sections whose necessity depends on the language
        /// in client.cfg.
        /// </summary>
        private void SpecialCase_TabulaRasaFixUp()
        {
            ///////////////////////////////////////////////////////////////
            // Only if this is Tabula Rasa.
            //
            if (false == m_parentGame.ExecutableFilename.Equals("tabula_rasa.exe", StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            if (false == m_parentGame.IsInstalled)
            {
                return;
            }

            string localizationIni =
                Path.Combine(m_parentGame.CurrentInstallDirectory, @"Components\LocalizationComponents.ini");

            if (File.Exists(localizationIni))
            {
                return;
            }

            //
            // Look for the client.cfg in the client installation
            //
            const string clientCfg = "client.cfg";
            string clientCfgFullname = Path.Combine(m_parentGame.CurrentInstallDirectory, clientCfg);
            if (false == File.Exists(clientCfgFullname))
            {
                Logger.LogWarning(String.Format("Tabula Rasa's {0} does not exist!", clientCfgFullname));
                return;
            }

            //
            // Read the language option if we can
            // 
            string language = "";
            try
            {
                IniHandler.IniHandler clientIniHandler = new IniHandler.IniHandler(clientCfgFullname);
                string[] sections = clientIniHandler.ReadSections();
                // The first section named Options (key Client.UserInterface.Language) or client
                // (key language), compared case-insensitively, decides the language; sections
                // after it are ignored.
                foreach (string section in sections)
                {
                    if (null == section) continue;

                    if (section.Equals("Options", StringComparison.InvariantCultureIgnoreCase))
                    {
                        language = clientIniHandler.ReadValue(section, "Client.UserInterface.Language");
                        break;
                    }
                    else if (section.Equals("client", StringComparison.InvariantCultureIgnoreCase))
                    {
                        language = clientIniHandler.ReadValue(section, "language");
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.LogAndSwallowException(exp);
            }

            // An empty language is only logged; the INI is still written, with every section set
            // to optional.
            if (String.IsNullOrEmpty(language))
            {
                Logger.LogWarning(String.Format("Could not read language option from {0}", clientCfgFullname));
            }

            language = language.ToLowerInvariant();

            //
            // Now look for a localization config file to write out.
            //
            List<string> iniEntries = new List<string>();

            // Example: a language of French lowers to french, giving fr_audio required and
            // fr_movie recommended while both de sections stay optional.
            iniEntries.Add("[fr_audio]");
            iniEntries.Add(String.Format("necessity={0}", language == "french" ? "required" : "optional"));
            iniEntries.Add("[fr_movie]");
            iniEntries.Add(String.Format("necessity={0}", language == "french" ? "recommended" : "optional"));
            iniEntries.Add("[de_audio]");
            iniEntries.Add(String.Format("necessity={0}", language == "german" ? "required" : "optional"));
            iniEntries.Add("[de_movie]");
            iniEntries.Add(String.Format("necessity={0}", language == "german" ? "recommended" : "optional"));

            try
            {
                string pathname = Path.GetDirectoryName(localizationIni);
                Directory.CreateDirectory(pathname);
                // Written as ASCII. A failed write is logged and swallowed, and because the file
                // still does not exist the next refresh tries again.
                File.WriteAllLines(localizationIni, iniEntries.ToArray(), Encoding.ASCII);
            }
            catch (Exception exp1)
            {
                Logger.LogAndSwallowException(exp1);
            }

            //
            // All done on and on our merry way...
            //
            return;
        }//end of SpecialCase_TabulaRasaFixUp

        /// <summary>
        /// Linear search by exact, case-sensitive ID; returns the first match, or null when nothing
        /// matches.
        /// </summary>
        public PatchableComponent GetComponentByName(string componentName)
        {
            foreach (PatchableComponent patchableComponent in m_patchableComponents)
            {
                if (patchableComponent.ID == componentName)
                {
                    return patchableComponent;
                }
            }

            return null;//not found, return null
        }

        private ComponentNecessity ReadValue(string aSection, IniHandler.IniHandler anIniHandler)
        {
            try
            {
                // A missing Necessity key yields the default Unknown. The value is parsed
                // case-insensitively into ComponentNecessity, and an unrecognised name throws
                // ArgumentException, which is logged and mapped to Unknown.
                string value = anIniHandler.ReadValue(aSection, "Necessity", "Unknown");
                return (ComponentNecessity)Enum.Parse(typeof(ComponentNecessity), value, true);
            }
            catch (ArgumentException e)
            {
                Logger.LogAndSwallowException(e);
            }

            return ComponentNecessity.Unknown;
        }//end of function ReadValue

        #region Private - Methods

        private void CreatePatchableComponents()
        {
            m_patchableComponents = null;
            if (null != m_componentsData)
            {
                // Only reached when component data was supplied; otherwise m_patchableComponents
                // stays null.
                List<PatchableComponent> patchableComponentList = new List<PatchableComponent>(m_componentsData.Components.Length);
                foreach (GameEntryTypePatchDataComponentsDataComponent componentData in m_componentsData.Components)
                {
                    patchableComponentList.Add(new PatchableComponent(m_parentGame, componentData));
                }
                m_patchableComponents = patchableComponentList.ToArray();
            }
        }
        #endregion //Private - Methods
    }
}
