/*
 * Holds one sub-product's executable, install path, local version and server settings. An instance
 * is filled either directly with a version accessor or from a product configuration file.
 * Config-based instances read the file in Load, which checks the product and sub-product names and
 * parses the local version. Accessor-based instances ask the accessor on each read of
 * LocalVersion. Cloning uses the copy constructor, which freezes the current version as a fixed
 * value and copies the server settings.
 */
using TALNOVIO.Patcher.Data.Client;
using TALNOVIO.Utilities;
using System;
using System.Collections.Generic;

namespace TALNOVIO.Patcher
{
	public class SubProductSettings : ICloneable
	{
		private PatcherProductID m_productID;

		private string m_executable;

		private string m_installPath;

		/// <summary>
		/// Set by Load or by the copy constructor; while it is null, LocalVersion falls back to the
		/// accessor.
		/// </summary>
		private Version m_localVersion;

		/// <summary>
		/// Set only by the accessor constructor; a copy never carries it over.
		/// </summary>
		private IVersionAccessor m_localVersionAccessor;

		private ProductServerSettings m_serverSettings;

		private string m_configFilename;

		private IList<string> m_propertiesFiles;

		private XmlPreprocess.PropertyBag m_propertyBag;

		public string Executable
		{
			get
			{
				return m_executable;
			}
			set
			{
				m_executable = value;
			}
		}

		public PatcherProductID ProductID
		{
			get
			{
				return m_productID;
			}
			set
			{
				this.m_productID = value;
			}
		}

		public string InstallPath
		{
			get
			{
				return m_installPath;
			}
			set
			{
				m_installPath = value;
			}
		}

		public Version LocalVersion
		{
			get
			{
				// A stored version wins, so once Load or a copy has set one, the accessor is no
				// longer consulted.
				if (m_localVersion != null)
				{
					return m_localVersion;
				}
				else
				{
					return m_localVersionAccessor.GetVersion();
				}
			}
		}

		public ProductServerSettings ServerSettings
		{
			get
			{
				return m_serverSettings;
			}
			set
			{
				this.m_serverSettings = value;
			}
		}

		public SubProductSettings(PatcherProductID productID, string executable, string installPath, IVersionAccessor localVersionAccessor, ProductServerSettings serverSettings)
		{
			// No config file name is recorded, so ReloadLocalVersion later goes to the accessor
			// and never calls Load.
			Init(productID, executable, installPath, localVersionAccessor, serverSettings, null, null, null);
		}

		public SubProductSettings(PatcherProductID productID, string configFilename) :
			this(productID, configFilename, null)
		{}

		public SubProductSettings(PatcherProductID productID, string configFilename, IList<string> propertiesFiles) :
			this(productID, configFilename, propertiesFiles, null)
		{}

		public SubProductSettings(PatcherProductID productID, string configFilename, IList<string> propertiesFiles, XmlPreprocess.PropertyBag propertyBag)
		{
			this.m_productID = productID;

			this.m_configFilename = configFilename;
			this.m_propertiesFiles = propertiesFiles;
			this.m_propertyBag = propertyBag;

			// Reads the configuration at once, so a bad file, unknown product or unparsable
			// version fails construction.
			this.Load();
		}

		public SubProductSettings(SubProductSettings settings)
		{
			ProductServerSettings serverSettings = null;

			// Server settings get their own copy, while the config file name, properties-file list
			// and property bag are passed on as the same references.
			if (settings.ServerSettings != null)
			{
				serverSettings = new ProductServerSettings(settings.ServerSettings);
			}

			Init(settings.ProductID, settings.Executable, settings.InstallPath, settings.LocalVersion, serverSettings, settings.m_configFilename, settings.m_propertiesFiles, settings.m_propertyBag);
		}

		/// <summary>
		/// With an accessor, asks it for the version again by calling GetVersion(false); without
		/// one, rereads the whole config file if there is one.
		/// </summary>
		public void ReloadLocalVersion()
		{
			if (m_localVersionAccessor != null)
			{
				m_localVersionAccessor.GetVersion(false);
			}
			else if (this.m_configFilename != null)
			{
				this.Load();
			}
		}

		private void Load()
		{
			ProductConfigurationDocument productConfigDoc = new ProductConfigurationDocument(this.m_configFilename, this.m_propertiesFiles, this.m_propertyBag ,false);
			SubProductType subProductNode = productConfigDoc.GetSubProductConfiguration(this.m_productID.SubProductName);
			// Product names compare ignoring case, so Game matches GAME; a missing sub-product
			// section fails with the same error.
			if (!this.ProductID.ProductName.Equals(productConfigDoc.ProductConfigurationNode.ProductName, StringComparison.OrdinalIgnoreCase)
				|| subProductNode == null)
			{
				throw new UserFriendlyException(ErrorTypeId.InvalidProductID,
					Resources.SR.UFExceptionInvalidProductID(m_productID),
					new InvalidOperationException(Resources.SR.ExceptionInvalidProductID(m_productID)));
			}

			m_executable = subProductNode.Executable;

			this.m_installPath = subProductNode.InstallPath;

			try
			{
				// Any failure while building the version, whatever its type, is rewrapped as an
				// InvalidLocalVersion error with the original as the inner exception.
				this.m_localVersion = VersionUtilities.CreateFullVersion(subProductNode.LocalVersion);
			}
			catch (Exception exc)
			{
				throw new UserFriendlyException(ErrorTypeId.InvalidLocalVersion,
					Resources.SR.UFExceptionInvalidLocalVersion,
					new InvalidOperationException(Resources.SR.UFExceptionInvalidLocalVersion, exc));
			}

			// A configuration without a servers section clears any server settings left from a
			// previous Load.
			if (subProductNode.Servers != null)
			{
				this.m_serverSettings = new ProductServerSettings(subProductNode.Servers);
			}
			else
			{
				this.m_serverSettings = null;
			}
		}

		private void Init(PatcherProductID productID, string executable, string installPath, IVersionAccessor localVersionAccessor, 
			ProductServerSettings serverSettings, string configFilename, IList<string> propertiesFiles, XmlPreprocess.PropertyBag propertyBag)
		{
			this.m_productID = productID;
			this.m_executable = executable;

			this.m_installPath = installPath;

			this.m_localVersionAccessor = localVersionAccessor;

			this.m_serverSettings = serverSettings;

			this.m_configFilename = configFilename;
			this.m_propertiesFiles = propertiesFiles;
			this.m_propertyBag = propertyBag;
		}

		private void Init(PatcherProductID productID, string executable, string installPath, Version localVersion, 
			ProductServerSettings serverSettings, string configFilename, IList<string> propertiesFiles, XmlPreprocess.PropertyBag propertyBag)
		{
			this.m_productID = productID;
			this.m_executable= executable;

			this.m_installPath = installPath;

			this.m_localVersion = localVersion;

			this.m_serverSettings = serverSettings;

			this.m_configFilename = configFilename;
			this.m_propertiesFiles = propertiesFiles;
			this.m_propertyBag = propertyBag;
		}

		public object Clone()
		{
			return new SubProductSettings(this);
		}
	}
}
