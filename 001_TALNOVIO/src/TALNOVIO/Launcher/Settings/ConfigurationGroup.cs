/*
 * Represents a named configuration group: a directory under the launcher config directory that
 * holds a launcher .config file plus patcher-config, extension and install-manifest
 * subdirectories. The static loaders either open a given group as named, or first resolve the name
 * by falling back through its culture's parents and then to the Default group. Construction
 * requires the directory to exist and opens the config file through ConfigurationManager; if
 * opening fails, it writes a default file and retries once. The extensions manager is created
 * lazily on first access.
 */
using System;
using System.Text;

using System.IO;
using System.Configuration;

using System.Xml;
using System.Windows.Forms;
using System.Globalization;

namespace TALNOVIO.Launcher.Settings
{
    public class ConfigurationGroup
    {
        /// <summary>
        /// Last-resort group name used when no directory matches the requested name or its culture
        /// fallbacks.
        /// </summary>
        public const string DefaultGroupName = "Default";

        /// <summary>
        /// Names relative to the group directory; the path properties below combine them with
        /// DirectoryName.
        /// </summary>
        private const string RelativePatcherSettingsDirectory = "NCPatcherConfig";
        private const string RelativeExtensionsDirectory = "Extensions";
        private const string RelativeInstallManifestsDirectory = "InstallManifests";
        private const string LauncherConfigFilename = "NCLauncher.config";

        private string m_name;
        private System.Configuration.Configuration m_launcherConfiguration;
        private ExtensionsManager m_extensionsManager;
        private string m_directoryName;

        public string Name { get { return m_name; } }

        public string DirectoryName { get { return m_directoryName; } }

        public Configuration LauncherConfiguration { get { return m_launcherConfiguration; } }

        public string PatcherConfigDirectory { get { return Path.Combine(DirectoryName, ConfigurationGroup.RelativePatcherSettingsDirectory); } }
        public string ExtensionsDirectory { get { return Path.Combine(DirectoryName, ConfigurationGroup.RelativeExtensionsDirectory); } }
        public string InstallManifestsDirectory { get { return Path.Combine(DirectoryName, ConfigurationGroup.RelativeInstallManifestsDirectory); } }

        /// <summary>
        /// Created on first access using double-checked locking on this instance, so concurrent
        /// first reads get the same ExtensionsManager.
        /// </summary>
        public ExtensionsManager ExtensionsManager
        {
            get
            {
                if (m_extensionsManager == null)
                {
                    lock (this)
                    {
                        if (m_extensionsManager == null)
                        {
                            m_extensionsManager = new ExtensionsManager(ExtensionsDirectory);
                        }
                    }
                }
                return m_extensionsManager; 
            }
        }

        public static string GetConfigurationGroupDirectory(string groupName)
        {
            return Path.Combine(Constants.LauncherConfigDirectory, groupName);
        }

        /// <summary>
        /// Returns a group name whose directory exists. If the name itself has a directory it is
        /// returned unchanged. Otherwise it is treated as a culture and its parent chain is walked:
        /// for example, fr-CA tries fr-CA and then fr, while a neutral fr is first made specific by
        /// CreateSpecificCulture (such as fr-FR) and then tries fr. With no match, or an invalid
        /// culture name, Default is returned, and DirectoryNotFoundException is thrown if even
        /// Default is missing.
        /// </summary>
        public static string ResolveFirstValidConfigurationGroupName(string groupName)
        {
            string configurationGroupDirectory = Path.Combine(Constants.LauncherConfigDirectory, groupName);
            if (!System.IO.Directory.Exists(configurationGroupDirectory))
            {
                try
                {
                    CultureInfo ci = CultureInfo.CreateSpecificCulture(groupName);
                    // The invariant culture has an empty name, which ends the walk after the
                    // neutral parent.
                    while (ci.Name != "")
                    {
                        configurationGroupDirectory = ConfigurationGroup.GetConfigurationGroupDirectory(ci.Name);
                        if (!System.IO.Directory.Exists(configurationGroupDirectory))
                        {
                            ci = ci.Parent;
                        }
                        else
                        {
                            return ci.Name;
                        }
                    }
                    configurationGroupDirectory = null;
                }
                catch (ArgumentException)
                {
                    // An unrecognised culture name makes CreateSpecificCulture throw, and that is
                    // handled the same way as no match.
                    configurationGroupDirectory = null;
                }
            }
            else
            {
                // groupName is correct
                return groupName;
            }

            if (configurationGroupDirectory == null)
            {
                configurationGroupDirectory = GetConfigurationGroupDirectory(DefaultGroupName);
                if (!System.IO.Directory.Exists(configurationGroupDirectory))
                {
                    throw new DirectoryNotFoundException(string.Format("Could not find ConfigurationGroupDirectory: {0}", configurationGroupDirectory));
                }
                return DefaultGroupName;
            }

            return configurationGroupDirectory;
        }

        /// <summary>
        /// Opens exactly the named group and throws DirectoryNotFoundException if its directory is
        /// missing.
        /// </summary>
        public static ConfigurationGroup LoadSpecificGroup(string groupName)
        {
            return new ConfigurationGroup(groupName);
        }

        /// <summary>
        /// Because the name is resolved first, the returned group's Name may be a parent culture or
        /// Default rather than the requested name.
        /// </summary>
        public static ConfigurationGroup LoadWithResolveFallback(string groupName)
        {
            groupName = ResolveFirstValidConfigurationGroupName(groupName);
            return new ConfigurationGroup(groupName);
        }

        /// <summary>
        /// Private, so groups are created only through the two static loaders.
        /// </summary>
        private ConfigurationGroup(string groupName)
        {
            m_name = groupName;
            m_directoryName = GetConfigurationGroupDirectory(groupName);
            if (!Directory.Exists(m_directoryName))
            {
                throw new DirectoryNotFoundException(string.Format("Could not find Configuration Group directory: {0}", m_directoryName));
            }

            string launcherConfigFile = Path.Combine(m_directoryName, LauncherConfigFilename);
            // Allows one recovery: the first failure writes a default config and retries, and a
            // second failure rethrows.
            bool bTriedToRecoverFromError = false;

            while (true)
            {
                try
                {
                    // A missing file is raised as an exception so it goes through the same
                    // recovery path as a corrupt one.
                    if (File.Exists(launcherConfigFile) == false)
                    {
                        throw new FileNotFoundException(launcherConfigFile);
                    }

                    ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                    fileMap.ExeConfigFilename = launcherConfigFile; 
                    // The file is opened as a mapped exe configuration at
                    // ConfigurationUserLevel.None, so the launcher settings come from this one
                    // file.
                    m_launcherConfiguration = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                }
                catch (Exception e)
                {
                    if (bTriedToRecoverFromError == false)
                    {
                        bTriedToRecoverFromError = true;
                    }
                    else
                    {
                        throw e;
                    }

                    // Launcher config must be corrupted or not exist at all
                    CreateDefaultNCLauncherConfig(launcherConfigFile);
                    // Loops back to open the freshly written default file.
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Replaces the config file with a minimal one. It declares the skin, Files,
        /// LauncherSettings and AutoUpdate sections in a settings section group, then writes a skin
        /// element with a fixed path plus empty Files and LauncherSettings elements, so their
        /// properties take their ConfigurationProperty defaults. AutoUpdate is declared but gets no
        /// element.
        /// </summary>
        private void CreateDefaultNCLauncherConfig(string sLauncherConfig)
        {
            if (File.Exists(sLauncherConfig))
            {
                // Attributes such as read-only are cleared before deleting, so that File.Delete
                // does not fail on a read-only file.
                File.SetAttributes(sLauncherConfig, FileAttributes.Normal);
                File.Delete(sLauncherConfig);
            }

            // Each WriteStartElement below must be paired with a WriteEndElement in the same
            // nesting order, or the sections end up in the wrong parent.
            XmlTextWriter writer = new XmlTextWriter(sLauncherConfig, System.Text.Encoding.UTF8);

            writer.WriteStartDocument();
            writer.WriteStartElement("configuration");

            writer.WriteStartElement("configSections");

            writer.WriteStartElement("sectionGroup");
            writer.WriteStartAttribute("name");
            writer.WriteValue("settings");
            writer.WriteEndAttribute();

            // skin
            writer.WriteStartElement("section");
            writer.WriteStartAttribute("name");
            writer.WriteValue("skin");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("type");
            // The type string names the section class and the assembly, _Launcher, that
            // ConfigurationManager loads it from.
            writer.WriteValue("TALNOVIO.Launcher.Settings.SkinSection, _Launcher");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("allowLocation");
            writer.WriteValue("true");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("allowDefinition");
            writer.WriteValue("Everywhere");
            writer.WriteEndAttribute();
            writer.WriteEndElement();


            // Files
            writer.WriteStartElement("section");
            writer.WriteStartAttribute("name");
            writer.WriteValue("Files");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("type");
            writer.WriteValue("TALNOVIO.Launcher.Settings.FilesSection, _Launcher");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("allowLocation");
            writer.WriteValue("true");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("allowDefinition");
            writer.WriteValue("Everywhere");
            writer.WriteEndAttribute();
            writer.WriteEndElement();
 
            // LauncherSettings
            writer.WriteStartElement("section");
            writer.WriteStartAttribute("name");
            writer.WriteValue("LauncherSettings");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("type");
            writer.WriteValue("TALNOVIO.Launcher.Settings.LauncherSettings, _Launcher");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("allowLocation");
            writer.WriteValue("true");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("allowDefinition");
            writer.WriteValue("Everywhere");
            writer.WriteEndAttribute();
            writer.WriteEndElement();

            // AutoUpdate
            writer.WriteStartElement("section");
            writer.WriteStartAttribute("name");
            writer.WriteValue("AutoUpdate");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("type");
            writer.WriteValue("TALNOVIO.Launcher.Settings.AutoUpdateSection, _Launcher");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("allowLocation");
            writer.WriteValue("true");
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("allowDefinition");
            writer.WriteValue("Everywhere");
            writer.WriteEndAttribute();
            writer.WriteEndElement();
            // End AutoUpdate

            // End settings
            writer.WriteEndElement();
            // Closes configSections; the call above closed the sectionGroup.
            writer.WriteEndElement();
            // End Configsections

            writer.WriteStartElement("settings");
            // skin
            writer.WriteStartElement("skin");
            writer.WriteStartAttribute("name");
            writer.WriteValue("/NCgeneric_002/NCgeneric_002.uis");
            writer.WriteEndAttribute();
            writer.WriteEndElement();
             
            // Files
            writer.WriteStartElement("Files");
            writer.WriteEndElement();

            // LauncherSettings
            writer.WriteStartElement("LauncherSettings");
            writer.WriteEndElement();
            
            // Closes the settings element, and the next call closes the root configuration
            // element.
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Close flushes and releases the file so the constructor's retry can open it.
            writer.Close();
        }

    }
}
