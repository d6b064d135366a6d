using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using TALNOVIO.Launcher.Data;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Summary description for ExtensionsManager.
	/// </summary>
	public class ExtensionsManager
	{
		private string          m_rootDirectory;
		private List<Extension> m_extensions;

		/// <summary>
		/// Gets the root directory of all extensions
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
		/// Gets the extensions in this extension manager
		/// </summary>
		/// <value>
		/// The extensions.
		/// </value>
		public Extension[] Extensions
		{
			get
			{
				// This returns a copy, so callers cannot add to or remove from the managed list.
				return m_extensions.ToArray();
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExtensionsManager"/> class.
		/// </summary>
		/// <param name="extensionsRootDirectory">The extension root directory.</param>
		public ExtensionsManager(string extensionsRootDirectory)
		{
			m_rootDirectory = extensionsRootDirectory;
			LoadExtensions();
		}
		
		/// <summary>
		/// Loads the extensions.
		/// </summary>
		protected void LoadExtensions()
		{
			lock(this)
			{
				// The list is rebuilt from scratch. A missing root directory leaves it empty
				// instead of throwing.
				m_extensions = new List<Extension>();

				try
				{
					// Load all extensions
					if(Directory.Exists(RootDirectory))
					{
						string[] extensionDirectories = Directory.GetDirectories(RootDirectory);
						foreach(string extensionDirectory in extensionDirectories)
						{
							// A failure in one directory is logged and skips only that directory.
							try
							{
								Extension extension = LoadExtension(extensionDirectory);

								if(extension != null)
								{
									m_extensions.Add(extension);
								}
							}
							catch(Exception ex)
							{
								TALNOVIO.Logging.Logger.LogAndSwallowException("Error loading extension: " + extensionDirectory, ex);
							}
						}
					}
				}
				catch(Exception ex)
				{
					TALNOVIO.Logging.Logger.LogAndSwallowException("Error loading extensions", ex);
				}
			}
		}

		/// <summary>
		/// Determines if any extensions require updating
		/// </summary>
		/// <returns>
		///   <c>true</c> if any extensions require updating; otherwise, <c>false</c>.
		/// </returns>
		public bool AnyExtensionsRequireUpdate()
		{
			bool anyExtensionsRequireUpdate = false;

			// A check that throws is logged and treated as "no update needed" for that extension.
			foreach(Extension extension in m_extensions)
			{
				if(extension.IsUpdateable)
				{
					try
					{
						if(extension.IsUpdateRequired())
						{
							anyExtensionsRequireUpdate = true;
						}
					}
					catch(Exception ex)
					{
						TALNOVIO.Logging.Logger.LogAndSwallowException("Error updating extension: " + extension.ID, ex);
					}
				}
			}

			return anyExtensionsRequireUpdate;
		}

		/// <summary>
		/// Repairs all extensions
		/// </summary>
		/// <returns></returns>
		public bool RepairExtensions()
		{
			List<Extension> deletedExtensions = new List<Extension>();
			bool anyExtensionsRepaired = false;
			foreach(Extension extension in m_extensions)
			{
				if(extension.IsUpdateable)
				{
					try
					{
						int count = extension.Repair();
						if(count > 0)
						{
							anyExtensionsRepaired = true;
							try
							{
								// The update may have rewritten or removed ExtensionInfo.xml. If
								// Reload fails, the extension is assumed to be gone.
								extension.Reload();
							}
							catch(Exception ex)
							{
								TALNOVIO.Logging.Logger.LogAndSwallowException("An extension couldn't be reloaded after it was updated. Perhaps it deleted itself?", ex);
								deletedExtensions.Add(extension);
							}
						}
					}
					catch(Exception ex)
					{
						TALNOVIO.Logging.Logger.LogAndSwallowException("Error updating extension: " + extension.ID, ex);
					}
				}
			}

			// Removal waits until after the loop, because changing m_extensions inside foreach
			// would throw InvalidOperationException.
			lock(this)
			{
				foreach(Extension deleted in deletedExtensions)
				{
					m_extensions.Remove(deleted);
				}
			}

			return anyExtensionsRepaired;
		}

		/// <summary>
		/// Loads an extension from the specified extension directory.
		/// </summary>
		/// <param name="extensionDirectory">The game directory.</param>
		/// <returns>The extension for the specified directory</returns>
		private Extension LoadExtension(string extensionDirectory)
		{
			try
			{
				Extension extension = new Extension(extensionDirectory);
				return extension;
			}
			catch(Exception ex)
			{
				TALNOVIO.Logging.Logger.LogAndSwallowException("Error loading extension in directory: " + extensionDirectory, ex);
				return null;
			}
		}
	}
}
