using System;
using System.IO;
using System.Xml.Serialization;

using TALNOVIO.Launcher.Data;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Summary description for Extension.
	/// </summary>
	public class Extension
	{
		/// <summary>
		/// m_patcher is null exactly when the loaded info has no PatchData. Each Reload replaces
		/// both m_info and m_patcher.
		/// </summary>
		private string                        m_rootDirectory;
		private string                        m_id;
		private TALNOVIO.Launcher.Data.ExtensionInfo m_info;
		private TALNOVIO.Patcher.Patcher            m_patcher;

		/// <summary>
		/// Gets the ID (directory name) of this extension
		/// </summary>
		/// <value>
		/// The ID.
		/// </value>
		public string ID
		{
			get
			{
				return m_id;
			}
		}

		/// <summary>
		/// Gets the extension display name which is shown to the user in the launcher
		/// </summary>
		/// <value>
		/// The display name.
		/// </value>
		public string DisplayName
		{
			get
			{
				return m_info.DisplayName;
			}
		}

		/// <summary>
		/// Gets whether or not this extension is updateable
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is updateable; otherwise, <c>false</c>.
		/// </value>
		public bool IsUpdateable
		{
			get
			{
				return m_info.PatchData != null;
			}
		}

		/// <summary>
		/// Gets the root directory of this extension
		/// </summary>
		/// <value>
		/// The root directory.
		/// </value>
		public string RootDirectory
		{
			get
			{
				return m_rootDirectory;
			}
		}

		/// <summary>
		/// Gets the directory where games are searched for in this extension
		/// </summary>
		/// <value>
		/// The game extension directory.
		/// </value>
		public string GameExtensionDirectory
		{
			get
			{
				return Path.Combine(m_rootDirectory, "Games");
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Extension"/> class.
		/// </summary>
		/// <param name="extensionDirectory">The extension directory.</param>
		public Extension(string extensionDirectory)
		{
			m_rootDirectory = extensionDirectory;
			// The ID is the last path segment, e.g. "C:\Ext\Foo" gives "Foo". A trailing separator
			// would give an empty ID.
			m_id = Path.GetFileName(extensionDirectory);
			
			// This throws if ExtensionInfo.xml is missing or unreadable, so no half-built
			// Extension is ever returned.
			Reload();
		}

		/// <summary>
		/// Determines whether the extensions requires updating or not.
		/// </summary>
		/// <returns>
		///   <c>true</c> if it requires updating; otherwise, <c>false</c>.
		/// </returns>
		public bool IsUpdateRequired()
		{
			// This dereferences m_patcher, so only call it when IsUpdateable is true.
			bool updateRequired = false;

			try
			{
				CheckForPatchesResult checkResult = m_patcher.CheckForPatches();
				// Either unapplied or interrupted patches mean an update is needed. Null arrays
				// count as none.
				updateRequired = !ArrayUtilities.IsNullOrEmpty(checkResult.UnappliedPatches) || !ArrayUtilities.IsNullOrEmpty(checkResult.InterruptedPatches);
			}
			catch(UserFriendlyException ex)
			{
				// A missing patch path is not fatal here. updateRequired stays false and the
				// version comparison below decides. Any other UserFriendlyException reaches the
				// caller.
				if(ex.ErrorId != ErrorTypeId.PatchPathNotFound)
				{
					throw;
				}
			}
			if(!updateRequired && m_patcher.LocalProductVersion != m_patcher.CachedCurrentProductVersion)	// Not foolproof, but handles a case we needed to handle
			{
				updateRequired = true;
			}

			return updateRequired;
		}

		/// <summary>
		/// Performs all neccessary updates for this extension
		/// </summary>
		/// <returns>The number of successfully applied patches</returns>
		public int Repair()
		{
			// A result above zero tells the caller to Reload, since the update may have changed
			// ExtensionInfo.xml.
			return m_patcher.Repair();
		}

		/// <summary>
		/// Reloads this extension
		/// After calling this function the extension could be invalid or even deleted (because of an update), except this function.
		/// </summary>
		public void Reload()
		{
			// This serialises reloads so m_info and m_patcher are always swapped as a pair.
			lock(this)
			{
				// Load the extension info
				string infoFilename = Path.Combine(m_rootDirectory, "ExtensionInfo.xml");
				if(!File.Exists(infoFilename))
				{
					throw new FileNotFoundException("Could not find the extension info filename: " + infoFilename, infoFilename);
				}

				ExtensionInfo info;
				Microsoft.Xml.Serialization.GeneratedAssembly.XmlSerializerContract contractAssembly = new Microsoft.Xml.Serialization.GeneratedAssembly.XmlSerializerContract(); // For some reason this needs to be instantiated
				using(MemoryStream stream = new MemoryStream())
				{
					// The file is preprocessed into memory first, so the deserializer reads the
					// processed XML, not the raw file.
					XmlPreprocess.XmlPreprocessor.Preprocess(infoFilename, stream);  
					// Writing leaves the stream at its end. Without the rewind, Deserialize would
					// start there and fail.
					stream.Position = 0;
					XmlSerializer serializer = contractAssembly.GetSerializer(typeof(ExtensionInfo));
					info = (ExtensionInfo)serializer.Deserialize(stream);
				}
				// m_info is assigned only after a successful parse. If parsing throws, the
				// previous info and patcher stay in place.
				m_info = info;
				GuaranteePatcherExists();
			}
		}

		/// <summary>
		/// Guarantees that the patcher is not null, and is only null if the extension
		/// isn't patchable.
		/// </summary>
		private void GuaranteePatcherExists()
		{
			if(m_patcher != null)
			{
				// The old patcher is cancelled before it is dropped, so nothing keeps running on
				// outdated settings.
				m_patcher.Cancel();
				m_patcher = null;
			}

			// Without PatchData m_patcher stays null and IsUpdateable reports false.
			if(m_info.PatchData != null)
			{
				SubProductSettings subProductSettings = null;

				// if there is inline data we want to use that
				if (m_info.PatchData.InlinePatchData != null)
				{
					// version info
					string localVersionFilename;
					IVersionAccessor versionAccessor;

					// The INI version source wins when present. Otherwise IFileVersion is expected
					// to be set.
					if(m_info.PatchData.InlinePatchData.LocalVersionAsInterface.IIniVersion != null)
					{
                        Data.IPatchDataTypeInlineLocalVersionIni localVersionIni = m_info.PatchData.InlinePatchData.LocalVersionAsInterface.IIniVersion;
                        localVersionFilename = localVersionIni.Filename;

                        // If the path isn't absolute, assume it's relative from the rootDirectory
                        if(!Path.IsPathRooted(localVersionFilename))
                        {
                            // A relative name is resolved against the extension root, e.g.
                            // "ver.ini" becomes "<root>\ver.ini".
                            localVersionFilename = Path.Combine(m_rootDirectory, localVersionFilename);
                        }
                        versionAccessor = new IniVersionAccessor(localVersionFilename, localVersionIni.Section, localVersionIni.Key, VersionUtilities.CreateFullVersion(localVersionIni.DefaultValue));
					}
					else
					{
						// IFileVersion
                        TALNOVIO.Launcher.Data.IPatchDataTypeInlineLocalVersionFileVersion localVersionFile = m_info.PatchData.InlinePatchData.LocalVersionAsInterface.IFileVersion;
						localVersionFilename = localVersionFile.Filename;

						// If the path isn't absolute, assume it's relative from the rootDirectory
						if (!Path.IsPathRooted(localVersionFilename))
						{
							localVersionFilename = Path.Combine(m_rootDirectory, localVersionFilename);
						}
						versionAccessor = new FileVersionAccessor(localVersionFilename, VersionUtilities.CreateFullVersion(localVersionFile.DefaultValue));
					}

					// server url
                    string serversUrl = m_info.PatchData.InlinePatchData.ServersAsInterface.ServerRoot.DefaultValue;
                    // Each Regions value must equal Region.ToString() exactly, and the last match
                    // wins. With no match the URL stays the default value.
                    if (m_info.PatchData.InlinePatchData.ServersAsInterface.ServerRoot.Value != null)
                    {
                        foreach (Data.RegionBasedValueValue version in m_info.PatchData.InlinePatchData.ServersAsInterface.ServerRoot.Value)
                        {
                            if (TALNOVIO.Launcher.Settings.LauncherConfigurationManager.LauncherSettings.Region.ToString() == version.Regions)
                            {
                                serversUrl = version.DefaultValue;
                            }
                        }
                    }
                    ProductServerSettings productServerSettings = new ProductServerSettings(serversUrl, m_info.PatchData.InlinePatchData.SupportsRepair);

					// The combination of needed structures for the patcher.
                    string subProductName = m_info.PatchData.SubProductName.DefaultValue;
                    // The default name applies unless a region entry matches. Value may be null
                    // when there are no overrides.
                    if (m_info.PatchData.SubProductName.Value != null)
                    {
                        foreach (Data.RegionBasedValueValue prodName in m_info.PatchData.SubProductName.Value)
                        {
                            if (TALNOVIO.Launcher.Settings.LauncherConfigurationManager.LauncherSettings.Region.ToString() == prodName.Regions)
                            {
                                subProductName = prodName.DefaultValue;
                            }
                        }
                    }
					subProductSettings = new SubProductSettings(new PatcherProductID(m_info.PatchData.ProductName, subProductName), null, RootDirectory, versionAccessor, productServerSettings);
				}
				else
				{
					string patcherProductConfig = m_info.PatchData.ProductConfigFilename;

                    string subProductName = m_info.PatchData.SubProductName.DefaultValue;
                    if (m_info.PatchData.SubProductName.Value != null)
                    {
                        foreach (Data.RegionBasedValueValue prodName in m_info.PatchData.SubProductName.Value)
                        {
                            if (TALNOVIO.Launcher.Settings.LauncherConfigurationManager.LauncherSettings.Region.ToString() == prodName.Regions)
                            {
                                subProductName = prodName.DefaultValue;
                            }
                        }
                    }
        			PatcherProductID productID = new PatcherProductID(m_info.PatchData.ProductName, subProductName);

					// An explicit config path is resolved against the extension root. An empty one
					// falls back to the default location for this root and product ID.
					if(!String.IsNullOrEmpty(patcherProductConfig))
					{
						if(!Path.IsPathRooted(patcherProductConfig))
						{
							patcherProductConfig = Path.Combine(m_rootDirectory, patcherProductConfig);
						}
					}
					else
					{
						patcherProductConfig = PatcherPathsConfiguration.GetProductConfigurationFilename(m_rootDirectory, productID);
					}
					subProductSettings = new SubProductSettings(productID, patcherProductConfig);
				}
				
				// 
				// Create the patcher
				//
				m_patcher = TALNOVIO.Patcher.Patcher.CreateFromSettings(subProductSettings);
			}
		}
	}
}
