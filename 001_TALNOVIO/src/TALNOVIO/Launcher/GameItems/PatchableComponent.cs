/*
 * Adapts one component entry from a game's patch data to IPatchable. It reads the ID and patch
 * data from that entry, resolves the display text by region, and takes the install directory from
 * the parent game. Necessity starts as Unknown and is set from outside, by
 * PatchableComponentsManager.
 */
using TALNOVIO.Patcher;
using TALNOVIO.Launcher.Data;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Logging;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Utilities;
using System;
using System.IO;
using TALNOVIO.Launcher.Settings;

namespace TALNOVIO.Launcher.GameItems
{
    public class PatchableComponent:  IPatchable
    {
        /// <summary>
        /// Both arguments are checked for null before being stored, so ParentGame and the entry's
        /// data are available to every property.
        /// </summary>
        public PatchableComponent(GameItem parentGame, GameEntryTypePatchDataComponentsDataComponent componentData)
        {
            ArgumentValidation.CheckForNullReference(parentGame, "parentGame");
            ArgumentValidation.CheckForNullReference(componentData, "componentData");

            this.m_parentGame = parentGame;
            this.m_componentData = componentData;
        }

        #region Public and Private - Members & Properties

        private GameEntryTypePatchDataComponentsDataComponent m_componentData;
        private GameItem m_parentGame;
        /// <summary>
        /// Starts as Unknown; PatchableComponentsManager resets it and fills it again on each
        /// necessity refresh.
        /// </summary>
        private ComponentNecessity m_necessity = ComponentNecessity.Unknown;

        public GameItem ParentGame
        {
            get { return m_parentGame; }
        }

        #endregion //Public and Private - Members & Properties

        #region IPatchable Members

        public string ID
        {
            get { return m_componentData.ID; }
        }

        public string DisplayName
        {
            get { return LauncherConfigurationManager.ResolveRegionBasedValue(m_componentData.DisplayName); }
        }

        public string Description
        {
            get { return LauncherConfigurationManager.ResolveRegionBasedValue(m_componentData.Description); }
        }

        public ComponentNecessity Necessity
        {
            get { return m_necessity; }
            set { m_necessity = value; }
        }

        public string CurrentInstallDirectory
        {
            get { return ParentGame.CurrentInstallDirectory; }
        }

        /// <summary>
        /// Returns null when there is no patch data or no config filename. An empty string or a
        /// rooted path is returned unchanged. A relative name is passed to PathUtilities.Search
        /// together with the game definition file's directory and the patcher config directory, in
        /// that order.
        /// </summary>
        public string ResolvedProductConfigFilename
        {
            get
            {
                string resolvedFilename = null;

                if ((null != this.PatchData) && (null != this.PatchData.ProductConfigFilename))
                {
                    resolvedFilename = this.PatchData.ProductConfigFilename;

                    if (false == String.IsNullOrEmpty(resolvedFilename) && 
                        false == Path.IsPathRooted(resolvedFilename))
                    {
                        resolvedFilename = PathUtilities.Search(new string[] { Path.GetDirectoryName(this.ParentGame.DefinitionFile), 
                            LauncherConfigurationManager.PatcherConfigDirectory }, resolvedFilename);
                    }
                }

                return resolvedFilename;
            }
        }

        public PatchDataType PatchData
        {
            get { return m_componentData.PatchData; }
        }

        /// <summary>
        /// Always an empty string for a component, whatever the parent game's executable is.
        /// </summary>
        public string ExecutableFilename
        {
            get { return String.Empty; }
        }

        #endregion //IPatchable Members
    }
}
