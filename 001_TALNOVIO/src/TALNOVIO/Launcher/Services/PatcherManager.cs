/*
 * Builds and caches one composite patcher per game, combining the game's own patch settings with
 * those of its recommended and required components. GetPatcherSettings turns an item's patch data
 * into sub-product settings in one of two forms: inline (a local version source plus a server
 * root) or an XML product config file with launcher properties. GetPatcher looks up the cache
 * under a lock, drops a cached composite whose install directory or component set no longer
 * matches the game, and rebuilds it. Region overrides are chosen by comparing the launcher's
 * configured region name with each override's region string.
 */
using System;
using System.Collections.Generic;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Patcher;
using XmlPreprocess;

using TALNOVIO.Logging;
using TALNOVIO.Utilities;

using TALNOVIO.Launcher.Data;

namespace TALNOVIO.Launcher.Services
{
	/// <summary>
	/// Registered with the CompositeUI container as the IPatcherManager service, so one instance
	/// holds the patcher cache.
	/// </summary>
	[Microsoft.Practices.CompositeUI.Service(typeof(IPatcherManager))]
	public class PatcherManager : IPatcherManager
	{
        /// <summary>
        /// Cache keyed by game ID; after construction it is read and written only inside lock(this)
        /// in GetPatcher and DestroyPatcher.
        /// </summary>
        private IDictionary<string, IPatcher> m_patchers;

        public PatcherManager()
        {
            m_patchers = new Dictionary<string, IPatcher>();
        }

        /// <summary>
        /// Returns null when the item has no patch data. Otherwise it builds a PatcherProductID
        /// from the product name and the region-resolved sub-product name. It then takes the inline
        /// form when InlinePatchData is set and the XML form when it is not.
        /// </summary>
        public SubProductSettings GetPatcherSettings(IPatchable patchableItem)
        {
            if (patchableItem.PatchData == null)
            {
                return null;
            }

            // Determine correct SubProductName value
            string newSubProductName = patchableItem.PatchData.SubProductName.DefaultValue;
            // Region overrides work like this: the loop does not break, so the last entry whose
            // Regions string equals the current region name wins, and with no match the default
            // stays. For example, with entries for regions A and B and current region B, B's value
            // is used.
            if (patchableItem.PatchData.SubProductName.Value != null)
            {
                foreach (RegionBasedValueValue item in patchableItem.PatchData.SubProductName.Value)
                {
                    if (Settings.LauncherConfigurationManager.LauncherSettings.Region.ToString() == item.Regions)
                    {
                        newSubProductName = item.DefaultValue;
                    }
                }
            }

            PatcherProductID productID = new PatcherProductID(patchableItem.PatchData.ProductName, newSubProductName);

            if (patchableItem.PatchData.InlinePatchData != null)
            {
                //
                // INLINE
                //

                
                // LocalVersion

                IVersionAccessor currentProductVersionAccessor;

                if (!string.IsNullOrEmpty(patchableItem.CurrentInstallDirectory))
                {
                    // An INI version source takes priority; the else branch uses IFileVersion.
                    if ( patchableItem.PatchData.InlinePatchData.LocalVersionAsInterface.IIniVersion != null)
                    {
                        IPatchDataTypeInlineLocalVersionIni iIniVersion = patchableItem.PatchData.InlinePatchData.LocalVersionAsInterface.IIniVersion;
                        // The second INI definition (R2) is used only when the first one names a
                        // region other than the current one and an R2 exists. A first INI with no
                        // region is always used.
                        if ((iIniVersion.Region != null) && (patchableItem.PatchData.InlinePatchData.LocalVersionAsInterface.IIniVersionR2 != null) &&
                           (Settings.LauncherConfigurationManager.LauncherSettings.Region.ToString() != iIniVersion.Region))
                        {
                            IPatchDataTypeInlineLocalVersionIniR2 iIniVersionR2 = patchableItem.PatchData.InlinePatchData.LocalVersionAsInterface.IIniVersionR2;
                            // If R2 also names a different region, the mismatch is logged and
                            // swallowed, and R2 is still used.
                            if ((iIniVersionR2.Region != null) && (Settings.LauncherConfigurationManager.LauncherSettings.Region.ToString() != iIniVersionR2.Region))
                            {
                                Logger.LogAndSwallowException("INI REGION NOT FOUND", new Exception("ini && iniR2 do not have a corresponding region value!"));
                            }
                            string sLocalVersionPath = iIniVersionR2.Filename;
                            // Relative filenames are resolved against the item's install
                            // directory, so bin/ver.ini under a game folder becomes that folder
                            // plus bin/ver.ini. Rooted paths are kept as given.
                            if (!System.IO.Path.IsPathRooted(sLocalVersionPath))
                            {
                                sLocalVersionPath = System.IO.Path.Combine(patchableItem.CurrentInstallDirectory, sLocalVersionPath);
                            }
                            // The accessor is given the file, section, key and the configured
                            // default converted by VersionUtilities.CreateFullVersion.
                            currentProductVersionAccessor = new IniVersionAccessor(sLocalVersionPath, iIniVersionR2.Section, iIniVersionR2.Key, VersionUtilities.CreateFullVersion(iIniVersionR2.DefaultValue));
                        }
                        else
                        {
                            string sLocalVersionPath = iIniVersion.Filename;
                            if (!System.IO.Path.IsPathRooted(sLocalVersionPath))
                            {
                                sLocalVersionPath = System.IO.Path.Combine(patchableItem.CurrentInstallDirectory, sLocalVersionPath);
                            }
                            currentProductVersionAccessor = new IniVersionAccessor(sLocalVersionPath, iIniVersion.Section, iIniVersion.Key, VersionUtilities.CreateFullVersion(iIniVersion.DefaultValue));
                        }
                    }
                    else
                    {
                        IPatchDataTypeInlineLocalVersionFileVersion iFileVersion = patchableItem.PatchData.InlinePatchData.LocalVersionAsInterface.IFileVersion;
                        string sLocalVersionPath = iFileVersion.Filename;
                        if (!System.IO.Path.IsPathRooted(sLocalVersionPath))
                        {
                            sLocalVersionPath = System.IO.Path.Combine(patchableItem.CurrentInstallDirectory, sLocalVersionPath);
                        }
                        currentProductVersionAccessor = new FileVersionAccessor(sLocalVersionPath, VersionUtilities.CreateFullVersion(iFileVersion.DefaultValue));
                    }
                }
                else
                {
                    currentProductVersionAccessor = new StaticVersionAccessor(new Version(0, 0, 0, 0));
                }

                // Server Root

                string serverRoot = patchableItem.PatchData.InlinePatchData.ServersAsInterface.ServerRoot.DefaultValue;
                // The server root uses the same last-match-wins region override as the sub-product
                // name.
                if (patchableItem.PatchData.InlinePatchData.ServersAsInterface.ServerRoot.Value != null)
                {
                    foreach (RegionBasedValueValue item in patchableItem.PatchData.InlinePatchData.ServersAsInterface.ServerRoot.Value)
                    {
                        if (Settings.LauncherConfigurationManager.LauncherSettings.Region.ToString() == item.Regions)
                        {
                            serverRoot = item.DefaultValue;
                        }
                    }
                }

                // The inline result carries the executable, install directory, chosen version
                // accessor and server settings, including the repair flag.
                ProductServerSettings server = new ProductServerSettings( serverRoot, patchableItem.PatchData.InlinePatchData.SupportsRepair );
                return new SubProductSettings( productID, patchableItem.ExecutableFilename, patchableItem.CurrentInstallDirectory, currentProductVersionAccessor, server );
            }
            else
            {
                //
                // XML
                //

                string productConfigFilename = patchableItem.ResolvedProductConfigFilename;

                // The XML form passes the resolved product config filename and this property bag.
                // The install directory and executable are added at PropertyPrecedence.Highest, so
                // they outrank other bag entries of the same name.
                PropertyBag properties = new PropertyBag();
                properties.Add("_LauncherGameInstallDirectory", patchableItem.CurrentInstallDirectory, PropertyPrecedence.Highest);
                properties.Add("_LauncherGameExecutable", patchableItem.ExecutableFilename, PropertyPrecedence.Highest);

                return new SubProductSettings(productID, productConfigFilename, null, properties);
            }
        }

        /// <summary>
        /// This function should NEVER return null.
        /// </summary>
        /// <param name="game"></param>
        /// <returns></returns>
		public IPatcher GetPatcher(GameItem game)
		{
            // Locking makes the lookup, invalidation and insertion for a game one atomic step.
            lock (this)
            {
                IPatcher result = null;

                if (m_patchers.TryGetValue(game.ID, out result))
                {
                    // Only composite patchers are checked for staleness; any other cached type is
                    // returned as is.
                    CompositePatcher composite = result as CompositePatcher;
                    if (composite != null)
                    {
                        // A stale entry is removed and result is reset, so the block below
                        // rebuilds it. DestroyPatcher's nested lock on the same object is
                        // re-entrant.
                        if (!DoesCompositePatcherMatchCurrentGameState(composite, game))
                        {
                            DestroyPatcher(game);
                            result = null;
                        }
                    }
                }

                if (result == null)
                {
                    List<SubProductSettings> subProducts = new List<SubProductSettings>();
                    List<string> subProductNames = new List<string>();

                    // The game's own settings always come first, which is why
                    // DoesCompositePatcherMatchCurrentGameState starts its count at 1.
                    subProducts.Add(GetPatcherSettings(game));
                    subProductNames.Add(game.DisplayName);

                    if (game.PatchableComponents != null)
                    {
                        foreach (PatchableComponent component in game.PatchableComponents)
                        {
                            // Only Recommended and Required components join the composite.
                            // Settings and names are added together so their indexes stay aligned.
                            switch (component.Necessity)
                            {
                                case ComponentNecessity.Unknown:
                                case ComponentNecessity.Hidden:
                                case ComponentNecessity.Optional:
                                    break;

                                case ComponentNecessity.Recommended:
                                case ComponentNecessity.Required:
                                    subProducts.Add(GetPatcherSettings(component));
                                    subProductNames.Add(component.DisplayName);
                                    break;
                            }
                        }
                    }

                    result = new CompositePatcher(subProducts.ToArray(), subProductNames.ToArray());
                    // The indexer overwrites any entry already stored for this ID.
                    m_patchers[game.ID] = result;
                }

                return result;
            }
		}

        /// <summary>
        /// A cached composite matches only if its install directory is equivalent to the game's
        /// current one and it holds exactly one sub-patcher per Recommended or Required component
        /// plus one for the game. For example, two Required components and one Optional component
        /// need Patchers.Length == 3, and both required product IDs must be found.
        /// </summary>
        public bool DoesCompositePatcherMatchCurrentGameState(CompositePatcher patcher, GameItem game)
        {
            if (!PathUtilities.PathsAreEquivalent(game.CurrentInstallDirectory, patcher.ProductInstallDirectory))
            {
                return false;
            }

            int numComponents = 1; // we purposefully ignore the game itself because we go through it explicitly

            if (game.PatchableComponents != null)
            {
                for (int i = 0; i < game.PatchableComponents.Length; ++i)
                {
                    PatchableComponent component = game.PatchableComponents[i];
                    switch (component.Necessity)
                    {
                        case ComponentNecessity.Recommended:
                        case ComponentNecessity.Required:
                            break;

                        default:
                            continue;
                    }

                    // The product ID is recomputed exactly as GetPatcherSettings does it, so the
                    // lookup key matches the one used when the composite was built.
                    string subProductName = component.PatchData.SubProductName.DefaultValue;
                    if (component.PatchData.SubProductName.Value != null)
                    {
                        foreach (RegionBasedValueValue item in component.PatchData.SubProductName.Value)
                        {
                            if (Settings.LauncherConfigurationManager.LauncherSettings.Region.ToString() == item.Regions)
                            {
                                subProductName = item.DefaultValue;
                            }
                        }
                    }

                    PatcherProductID productID = new PatcherProductID(component.PatchData.ProductName, subProductName);

                    IPatcher subPatcher = patcher.GetPatcher(productID);
                    // A missing sub-patcher means a component was added, or its region-resolved
                    // name changed, since the build.
                    if (subPatcher == null)
                    {
                        return false;
                    }

                    numComponents++;
                }
            }

            // The count check catches components removed since the build, which the per-component
            // lookups cannot detect.
            if (numComponents != patcher.Patchers.Length)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Drops the cached patcher for the item's ID so that the next GetPatcher call builds a new
        /// one. Removing an absent ID does nothing.
        /// </summary>
        public void DestroyPatcher(IPatchable patchableItem)
        {
            lock (this)
            {
                m_patchers.Remove(patchableItem.ID);
            }
        }
	}
}
