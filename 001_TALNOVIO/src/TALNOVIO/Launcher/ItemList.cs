/*
 * Builds the launcher's in-memory catalog of launcher and game items from the main games XML file
 * and from every XML file in each extension's game directory, attaching optional per-game addendum
 * data. Populate resets the three item lists, reads the addendum file, then calls LoadItemsFile
 * for the main file followed by each extension file. LoadItemsFile deserializes one listing,
 * checks its version against a remote metadata document (which may re-download the file and reload
 * it), and then adds each entry to the lists. Each game's addendum change is raised again as this
 * class's AddendumDataChanged event, with the game attached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using TALNOVIO.Logging;
using TALNOVIO.Launcher;
using TALNOVIO.Launcher.Data;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.LauncherItems;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Carries the game whose addendum data changed; Game_AddendumDataChanged creates it and passes
	/// it to ItemList's subscribers.
	/// </summary>
	public class AddendumDataChangedEventArgs : EventArgs
	{
		private GameItem m_game;

		public GameItem Game
		{
			get
			{
				return m_game;
			}
		}

		public AddendumDataChangedEventArgs(GameItem game)
		{
			m_game = game;
		}
	}


	/// <summary>
	/// The list of game items.
	/// </summary>
	public class ItemList
	{
		private LauncherWorkItem m_workItem;
		public event EventHandler<AddendumDataChangedEventArgs> AddendumDataChanged;

		/// <summary>
		/// Holds every item in load order; m_gameItems and m_launcherItems hold the same objects
		/// split by kind, and Populate replaces all three.
		/// </summary>
		private ICollection<LauncherItemBase> m_allItems;
		private ICollection<GameItem> m_gameItems;
		private ICollection<LauncherItem> m_launcherItems;
		/// <summary>
		/// Static, so every ItemList shares it; it is set from the Version of a non-extension
		/// listing once the metadata document has loaded, and stays empty if that load fails.
		/// </summary>
		private static string m_MainGamesStartupVersion = string.Empty;

		public LauncherWorkItem WorkItem
		{
			get
			{
				return m_workItem;
			}
		}

		/// <summary>
		/// All items (games and launchers).
		/// </summary>
		public ICollection<LauncherItemBase> AllItems
		{
			get
			{
				return m_allItems;
			}
		}

		/// <summary>
		/// All game items.
		/// </summary>
		public ICollection<GameItem> AllGames
		{
			get
			{
				return m_gameItems;
			}
		}

		/// <summary>
		/// All launcher items.
		/// </summary>
		public ICollection<LauncherItem> AllLauncherItems
		{
			get
			{
				return m_launcherItems;
			}
		}

		public static string MainGamesStartupVersion
		{
			get
			{
				return m_MainGamesStartupVersion;
			}
		}

		/// <summary>
		/// Instantiates a new item list object.
		/// </summary>
		public ItemList(LauncherWorkItem workItem)
		{
			m_workItem = workItem;

			// Loading happens in the constructor, so creating an ItemList can throw the
			// missing-file or extension-load exceptions from Populate.
			Populate(); 
		}
            
		public void Populate()
		{
			// Open the xml file and fill in the xml.
			FilesSection fileSection = (FilesSection)LauncherConfigurationManager.GetSection("settings/Files");

			string gamesFile = fileSection.GetRootedGamesFile();
			string gamesAddendumFile = fileSection.GetRootedAddendumFile();
			// Only the main games file is required; the addendum file and the extension files are
			// optional.
			if (!File.Exists(gamesFile))
			{
				throw new System.IO.FileNotFoundException(SR.ExceptionFileNotFound(gamesFile), gamesFile);
			}

			m_allItems = new List<LauncherItemBase>();
			m_gameItems = new List<GameItem>();
			m_launcherItems = new List<LauncherItem>();

			// Load the game addendums
			LauncherGameAddendums gameAddendums = null;
			// Load the launcher configuration file if it exists
			if (File.Exists(gamesAddendumFile))
			{
				try
				{
					using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
					{
						XmlPreprocess.XmlPreprocessor.Preprocess(gamesAddendumFile, ms);
						// The preprocessor writes into the stream, so the position is rewound to
						// let the deserializer read from the start.
						ms.Position = 0;

						Microsoft.Xml.Serialization.GeneratedAssembly.XmlSerializerContract contract = new Microsoft.Xml.Serialization.GeneratedAssembly.XmlSerializerContract();

						XmlSerializer xmlserializer = contract.GetSerializer(typeof(LauncherGameAddendums));
						gameAddendums = (LauncherGameAddendums) xmlserializer.Deserialize(ms);
					}
				}
				catch (System.Exception ex)
				{
					// After a failed read, the file is moved to ".bak" so that later loads skip
					// it; gameAddendums stays null, so every game gets a blank addendum.
					Logger.LogAndSwallowException("Could not load GamesAddendum file. Renaming so that it won't be loaded again.", ex);

					string backupAddendumsFile = gamesAddendumFile + ".bak";
					try
					{
						FileUtilities.ForceMove(gamesAddendumFile, backupAddendumsFile);
					}
					catch (Exception ex2)
					{
						TALNOVIO.Logging.Logger.LogAndSwallowException("Couldn't rename the GamesAddendum.xml.", ex2);
					}
				}
			}

			// The main file loads first, so its items come before extension items in AllItems; its
			// errors are not caught here and propagate to the caller.
			LoadItemsFile(gamesFile, gameAddendums);
			List<string> extensionFilesThatCausedExceptions = new List<string>();

			foreach (Extension extension in LauncherConfigurationManager.LoadedConfigurationGroup.ExtensionsManager.Extensions)
			{
				try
				{
					// A failure to list an extension's directory is logged and skipped, while
					// failures in individual files are collected for one combined exception.
					String[] gameFiles = System.IO.Directory.GetFiles(extension.GameExtensionDirectory, "*.xml");
					foreach (String gameFile in gameFiles)
					{
						try
						{
							LoadItemsFile(gameFile, gameAddendums);
						}
						catch (System.Exception ex)
						{
							extensionFilesThatCausedExceptions.Add(gameFile);
							Logger.LogAndSwallowException("There was an error loading extension file: " + gameFile + "\nThis is being logged and an exception will be thrown for the user that includes all of these files.", ex);
						}
					}
				}
				catch (System.Exception ex)
				{
					Logger.LogAndSwallowException("Could not load items from Extension" + extension.ID, ex);
				}
			}

			// This is raised only after every extension file has been tried; the message lists
			// each failing path on its own line, and items from good files stay loaded.
			if (extensionFilesThatCausedExceptions.Count > 0)
			{
				// Construct the file names of the bad files so that we can make an exception containing the name.
				string buildBadFileName = "";
				foreach (string fileName in extensionFilesThatCausedExceptions)
				{
					buildBadFileName += fileName + "\n";
				}
				throw new System.Exception(SR.ExceptionErrorLoadingExtensionItemsFiles(buildBadFileName));
			}
		}

		private void LoadItemsFile(string itemsFile, LauncherGameAddendums gameAddendums)
		{
			Microsoft.Xml.Serialization.GeneratedAssembly.XmlSerializerContract contract = new Microsoft.Xml.Serialization.GeneratedAssembly.XmlSerializerContract();

			// For the main file this allows only one download and reload: a version mismatch after
			// a reload throws, which the outer catch logs.
			bool xmlDownloaded = false;
		// Jump target for the goto statements, so that a freshly saved file is deserialized again
		// from the top.
		loadItemsFile:
			LauncherGameListings gameListings;
			XmlSerializer xmlserializer;
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
			{
				XmlPreprocess.XmlPreprocessor.Preprocess(itemsFile, ms);
				ms.Position = 0;
				xmlserializer = contract.GetSerializer(typeof(LauncherGameListings));
				gameListings = (LauncherGameListings)xmlserializer.Deserialize(ms);
			}

			// The whole metadata sync is wrapped, so a network error or a missing node is only
			// logged and the items read from disk are still added.
			try //Do Meta data Sync
			{
				XmlDocument NextMetaDataFile = new XmlDocument();
				NextMetaDataFile.XmlResolver = null;
				NextMetaDataFile.Load("http://launcher.example/LauncherMetadata.xml");

				// The path is classified as an extension file only by whether it contains
				// "Extensions".
				if (!itemsFile.Contains("Extensions")) //It ain't an currrent extension
				{
					XmlNode MainGamesVersionNode = NextMetaDataFile.GetElementsByTagName("MainGamesVersion")[0];
					m_MainGamesStartupVersion = gameListings.Version;

					// On a mismatch, the main Games.xml is replaced with the copy under the remote
					// folder named by the metadata version, then reloaded.
					if (gameListings.Version != MainGamesVersionNode.InnerText)
					{
						if (xmlDownloaded)
						{
							throw new Exception("Games.xml versions are not matching after metadata sync!");
						}
						else
						{
							try
							{
								string GameXmlFileToDowload = "http://launcher.example/GamesXML/" + MainGamesVersionNode.InnerText + "/Games.xml";
								XmlDocument MainGamesDoc = new XmlDocument();
								MainGamesDoc.XmlResolver = null;
								MainGamesDoc.Load(GameXmlFileToDowload);
								if (File.Exists(itemsFile))
								{
									// Clearing attributes such as read-only lets the Delete call
									// succeed.
									File.SetAttributes(itemsFile, FileAttributes.Normal);
									File.Delete(itemsFile);
								}
								MainGamesDoc.Save(itemsFile);
								xmlDownloaded = true;
								goto loadItemsFile;
							}
							catch (Exception e)
							{
								Logger.LogAndSwallowException(e);
							}
						}
					}
				}
				else
				{
					// Each child of Extensions gives a directory name in its Dir attribute and, as
					// inner text, either the expected version or "remove".
					XmlNode ExtensionsNode = NextMetaDataFile.GetElementsByTagName("Extensions")[0];

					foreach (XmlNode node in ExtensionsNode.ChildNodes)
					{
						string dirFolder = "";
						foreach(XmlAttribute attr in node.Attributes)
						{
							if(attr.Name == "Dir")
							{
								dirFolder = attr.Value;
								break;
							}
						}

						if (string.IsNullOrEmpty(dirFolder))
						{
							throw new Exception("No Expected Extensions Directory labeled in Launcher metadata!");
						}

						if (itemsFile.Contains(dirFolder))
						{
							// Example: with "C:\L\Extensions\Foo\Games\Games.xml" and Dir "Foo",
							// this yields "Foo\Games\Games.xml" and the next line cuts it to
							// "Foo". The equality check below then rejects matches on only part of
							// a directory name.
							string GameFileDir = itemsFile.Remove(0, itemsFile.IndexOf(dirFolder));
							GameFileDir = GameFileDir.Remove(GameFileDir.IndexOf('\\'));

							if (GameFileDir == dirFolder && gameListings.Version != node.InnerText) //Meta data Version does not match
							{	
								try
								{
									// The "remove" value (in any case) deletes the whole extension
									// directory, and the return means this file adds no items.
									if (node.InnerText.ToLower() == "remove")
									{
										// In the example above, this gives "C:\L\Extensions\Foo".
										string directory = itemsFile.Remove(itemsFile.IndexOf(dirFolder) + GameFileDir.Length);

										if (Directory.Exists(directory))
										{
											string[] files = Directory.GetFiles(directory);
											foreach(string file in files)
											{
												// Attributes are reset only on the top-level files
												// and on Games\Games.xml before the recursive
												// delete.
												File.SetAttributes(file, FileAttributes.Normal);
											}
											File.SetAttributes(directory + "\\Games\\Games.xml", FileAttributes.Normal);

											Directory.Delete(directory, true);
										}
										return;
									}
								
									// Any other value names the version to download for that Dir;
									// the local file is overwritten and then reloaded.
									string GameXmlFileToDownload = "http://launcher.example/GamesXML/Extensions/" + dirFolder + "/" + node.InnerText + "/Games.xml";
									XmlDocument GameDoc = new XmlDocument();
									GameDoc.XmlResolver = null;
									GameDoc.Load(GameXmlFileToDownload);

									GameDoc.Save(itemsFile);
									xmlDownloaded = true;
									goto loadItemsFile;
								}
								catch (Exception e)
								{  
									Logger.LogAndSwallowException(e);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogAndSwallowException(ex);
			}

			// Entries are handled by their runtime type; entries of any other type are ignored.
			foreach (LauncherEntryBaseType entryBase in gameListings.Items)
			{
				if (entryBase is LauncherEntryType)
				{
					LauncherEntryType entry = ((LauncherEntryType)entryBase);

					LauncherItem item = LauncherItem.Create(itemsFile, entry, m_workItem);
					m_launcherItems.Add(item);
					m_allItems.Add(item);
				}
				else if (entryBase is GameEntryType)
				{
					GameAddendumEntry gameAddendumEntry = null;
					if (gameAddendums != null)
					{
						// The first addendum with a matching ID is used; if it is not a
						// GameAddendumEntry, the cast yields null and a blank entry is created
						// below.
						foreach (AddendumBaseEntry addendum in gameAddendums.Items)
						{
							if (entryBase.ID == addendum.ID)
							{
								gameAddendumEntry = addendum as GameAddendumEntry;
								break;
							}
						}
					}

					if (gameAddendumEntry == null)
					{
						// A blank addendum with the same ID gives every game an addendum object,
						// even without a stored one.
						gameAddendumEntry = new GameAddendumEntry();
						gameAddendumEntry.ID = entryBase.ID;
					}

					GameEntryType entry = ((GameEntryType)entryBase);

					GameItem item = GameItem.Create(itemsFile, entry, m_workItem, gameAddendumEntry, m_workItem.MainForm);
					item.AddendumDataChanged += new EventHandler(Game_AddendumDataChanged);
					m_gameItems.Add(item);
					m_allItems.Add(item);
				}
			}
		}
            
		/// <summary>
		/// The handler is copied to a local before the null check so that a concurrent unsubscribe
		/// cannot null it between check and call; a sender that is not a GameItem gives a null
		/// Game.
		/// </summary>
		void Game_AddendumDataChanged(object sender, EventArgs e)
		{
			EventHandler<AddendumDataChangedEventArgs> s = AddendumDataChanged;
			if (s != null)
			{
				GameItem gameItem = sender as GameItem;
				AddendumDataChangedEventArgs aceArgs = new AddendumDataChangedEventArgs(gameItem);
				s(this, aceArgs);
			}
		}

		/// <summary>
		/// Find a game that matches this product ID.
		/// </summary>
		/// <param name="productID"></param>
		/// <returns></returns>
		public IList<GameItem> FindGamesByProductID(PatcherProductID productID)
		{
			IList<GameItem> games = new List<GameItem>();

			foreach (GameItem gameItem in AllGames)
			{
				if (gameItem.PatchData == null)
				{
					continue;
				}

				// The default subproduct name is overridden by any regional value whose Regions
				// string equals the current region; if several match, the last one wins.
				string SubProductName = gameItem.PatchData.SubProductName.DefaultValue;

				if (gameItem.PatchData.SubProductName.Value != null)
				{
					foreach (RegionBasedValueValue regValue in gameItem.PatchData.SubProductName.Value)
					{
						if (LauncherConfigurationManager.LauncherSettings.Region.ToString() == regValue.Regions)
						{
							SubProductName = regValue.DefaultValue;
						}
					}
				}

				// Both names are compared ignoring case; every matching game is returned, and the
				// list is empty when none match.
				if (gameItem.PatchData != null && String.Equals(gameItem.PatchData.ProductName, productID.ProductName, StringComparison.OrdinalIgnoreCase) && String.Equals(SubProductName, productID.SubProductName, StringComparison.OrdinalIgnoreCase))
				{
					games.Add(gameItem);
				}
			}
			return games;
		}
	}
}
