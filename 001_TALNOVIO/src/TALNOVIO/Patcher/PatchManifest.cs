using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using TALNOVIO.Utilities;
using XmlPreprocess;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// A loaded PatchManifest.xml. The file groups it names sit in folders of the same names
	/// beside the manifest (RootDirectory).
	/// </summary>
	public class PatchManifest
	{
		private string m_filename;
		private ZalteTix.PatchType m_patchNode;

		public string Filename
		{
			get { return m_filename; }
		}

		public ZalteTix.PatchType PatchNode
		{
			get { return m_patchNode; }
		}

		public string RootDirectory
		{
			get { return Path.GetDirectoryName(m_filename); }
		}

		public Version TargetVersion
		{
			get { return VersionUtilities.CreateFullVersion(m_patchNode.TargetVersion.ToString()); }
		}

		private PatchManifest(string filename, XmlDocument document)
		{
			m_filename = Path.GetFullPath(filename);
			m_patchNode = new ZalteTix.PatchType(document.DocumentElement);
		}

		/// <summary>
		/// Loads the manifest through the XML preprocessor. Besides the given properties, the
		/// manifest can name the product's install folder, executable and installed version as
		/// ${_LauncherGameInstallDirectory}, ${_LauncherGameExecutable} and
		/// ${_LauncherGameLocalVersion} (what its VersionCompare requirements check); given
		/// properties of the same names win.
		/// </summary>
		public static PatchManifest Load(string filename, SubProductSettings subProductSettings, IList<string> propertiesFiles, PropertyBag otherProperties)
		{
			PropertyBag properties = new PropertyBag();
			properties.Add("_LauncherGameInstallDirectory", subProductSettings.InstallPath, PropertyPrecedence.Lowest);
			properties.Add("_LauncherGameExecutable", subProductSettings.Executable, PropertyPrecedence.Lowest);
			properties.Add("_LauncherGameLocalVersion", subProductSettings.LocalVersion.ToString(), PropertyPrecedence.Lowest);
			if (otherProperties != null)
			{
				properties.AddRange(otherProperties);
			}

			XmlDocument document = new XmlDocument();
			using (MemoryStream preprocessed = new MemoryStream())
			{
				XmlPreprocessor.Preprocess(filename, preprocessed, propertiesFiles, properties);
				preprocessed.Position = 0;
				document.Load(preprocessed);
			}
			return new PatchManifest(filename, document);
		}

		/// <summary>
		/// Reads the product the manifest belongs to, without preprocessing.
		/// </summary>
		public static PatcherProductID ExtractProductNameFromManifest(string filename)
		{
			PatchManifest manifest = LoadUnprocessed(filename);
			return new PatcherProductID(manifest.PatchNode.ProductName.ToString(), manifest.PatchNode.SubProductName.ToString());
		}

		public static Version ExtractTargetVersionFromManifest(string filename)
		{
			return LoadUnprocessed(filename).TargetVersion;
		}

		private static PatchManifest LoadUnprocessed(string filename)
		{
			XmlDocument document = new XmlDocument();
			document.Load(filename);
			return new PatchManifest(filename, document);
		}

		/// <summary>
		/// The PatchFileGroup of that name (compared without regard to case), or null.
		/// </summary>
		public ZalteTix.PatchFileGroupType FindPatchFileGroupNode(string fileGroupName)
		{
			foreach (ZalteTix.PatchFileGroupType patchFileGroup in m_patchNode.MyPatchFileGroups)
			{
				if (String.Equals(patchFileGroup.Name.ToString(), fileGroupName, StringComparison.OrdinalIgnoreCase))
				{
					return patchFileGroup;
				}
			}
			return null;
		}
	}
}
