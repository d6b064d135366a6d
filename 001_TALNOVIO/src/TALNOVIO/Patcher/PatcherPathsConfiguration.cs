using System;
using System.IO;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Where the patcher keeps its files for one product. Everything the patcher writes for an
	/// installed product (downloaded patches, extracted patches, backups, the progress file) lives
	/// in one storage folder inside the install folder, so it can be removed once it is empty.
	/// A product that is not installed yet downloads into one folder shared by all products.
	/// </summary>
	public class PatcherPathsConfiguration
	{
		private static string s_defaultPatcherConfigRootDirectory =
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NCPatcherConfig");

		private static string s_notInstalledStorageRootDirectory =
			Path.Combine(Path.GetTempPath(), "NCPatcher");

		private string m_productInstallDirectory;
		private string m_productStorageRootDirectory;
		private string m_productPatchesDownloadDirectory;

		/// <summary>
		/// The folder holding the product configuration files, one per product.
		/// </summary>
		public static string DefaultPatcherConfigRootDirectory
		{
			get { return s_defaultPatcherConfigRootDirectory; }
			set { s_defaultPatcherConfigRootDirectory = value; }
		}

		public static string DefaultNotInstalledPatchesDownloadDirectory
		{
			get { return Path.Combine(s_notInstalledStorageRootDirectory, "Downloads"); }
		}

		/// <summary>
		/// A product's configuration file is named after the product; its sub-products are
		/// entries inside it.
		/// </summary>
		public static string GetProductConfigurationFilename(string patcherConfigRootDirectory, PatcherProductID productID)
		{
			return Path.Combine(patcherConfigRootDirectory, productID.ProductName + ".xml");
		}

		public PatcherPathsConfiguration(string productInstallDirectory, PatcherProductID productID)
		{
			m_productInstallDirectory = productInstallDirectory;
			if (String.IsNullOrEmpty(productInstallDirectory))
			{
				m_productStorageRootDirectory = Path.Combine(s_notInstalledStorageRootDirectory, productID.ToString());
				m_productPatchesDownloadDirectory = DefaultNotInstalledPatchesDownloadDirectory;
			}
			else
			{
				m_productStorageRootDirectory = Path.Combine(productInstallDirectory, "NCPatcher." + productID.ToString());
				m_productPatchesDownloadDirectory = Path.Combine(m_productStorageRootDirectory, "Downloads");
			}
		}

		public string ProductInstallDirectory
		{
			get { return m_productInstallDirectory; }
		}

		public string ProductStorageRootDirectory
		{
			get { return m_productStorageRootDirectory; }
		}

		public string ProductPatchesDownloadDirectory
		{
			get { return m_productPatchesDownloadDirectory; }
		}

		/// <summary>
		/// Patch packages are extracted here, each into a folder named after the patch.
		/// </summary>
		public string ProductPatchesDirectory
		{
			get { return Path.Combine(m_productStorageRootDirectory, "Patches"); }
		}

		public string ProductBackupDirectory
		{
			get { return Path.Combine(m_productStorageRootDirectory, "Backup"); }
		}

		/// <summary>
		/// Present only while a patch is being applied, so finding it means a patch was
		/// interrupted.
		/// </summary>
		public string PatchProgressFilename
		{
			get { return Path.Combine(m_productStorageRootDirectory, "PatchProgress.xml"); }
		}
	}
}
