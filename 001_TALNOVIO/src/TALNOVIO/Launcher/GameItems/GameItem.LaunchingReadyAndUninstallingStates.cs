/*
 * Prepares and starts a game's process, and defines the game item states for launching, ready to
 * play with updates, pre-initialization, ready to install and uninstalling. On the UI thread,
 * ShowEulaAndStartProcess can show a DirectX warning and an EULA. It then builds the command line
 * from stub, configured, user, online and language arguments, fills in any auth placeholders,
 * removes leftover patch files and starts the process, which it registers with the parent game.
 * Most states move the parent game on by calling SetCurrentState(this, newState), and their
 * command methods check IsObsolete first. UninstallingState deletes the install folder, either in
 * the background through a DirectoryDeleter or directly, and then the shortcuts and registry
 * entries listed under the game's uninstall key.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Data;
using TALNOVIO.Patcher;
using TALNOVIO.Logging;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.SmartParts;
using TALNOVIO.Launcher.Settings;
using IniHandler;
using System.Net;

namespace TALNOVIO.Launcher.GameItems
{
   public partial class GameItem
   {
       /// <summary>
		/// Starts the game process.
		/// </summary>
       public partial class LaunchingState : GameItemState, ICanCancelLaunchState
       {
           #region private classes

           /// <summary>
           /// Holds the values that replace the %AccountId%, %SubscriptionId%, %Token%, %ServerIp%
           /// and %ServerPort% placeholders in the final argument string. When an instance is
           /// passed, GameServer must be non-null, because its Address and Port are read without a
           /// check.
           /// </summary>
           private class GameInstanceAuthData
           {
               public int Token;
               public string AccountId;
               public string SubscriptionId;
               public IPEndPoint GameServer;
           }

           #endregion

           #region Members
           /// <summary>
           /// Has the same signature as ShowEulaAndStartProcess, so the method can marshal a call
           /// to itself onto the UI thread through Control.Invoke.
           /// </summary>
           private delegate void ShowEulaAndStartProcessDelegate(GameInstanceAuthData authData);

           #endregion

           #region Functions

           /// <summary>
           /// Runs these steps in order: the DirectX check, the EULA, stamping LastPlayedDate,
           /// choosing the executable, building the arguments, fetching online arguments and
           /// filters, choosing the language, filling in auth placeholders, cleaning up patch
           /// files, and starting the process. An early return leaves the game unstarted. Some of
           /// those returns switch the parent to ErrorState or UpdateDirectXState; others, such as
           /// a declined EULA or a rebuilt language file, just return. A failure in Process.Start
           /// is logged and rethrown to the caller.
           /// </summary>
           private void ShowEulaAndStartProcess(GameInstanceAuthData authData)
           {
               // Invoke on the main GUI thread since we will be doing UI stuff.
               if (ParentGame.InvokeRequired)
               {
                   // Invoke blocks until the call has run on the UI thread. The return that
                   // follows stops the calling background thread from running the whole launch a
                   // second time.
                   ParentGame.Invoke(new ShowEulaAndStartProcessDelegate(ShowEulaAndStartProcess), new object[] { authData });
                   return;
               }

               #region DirectX warning
               // The requirement check only runs while the user has not turned the warning off. It
               // is judged against the current install directory.
               if (ParentGame.AddendumData.ShowDirectXWarning)
               {
                   if (!ParentGame.SystemMeetsDirectXRequirements(ParentGame.CurrentInstallDirectory))
                   {

                       DirectXWarningForm directXForm = new DirectXWarningForm(ParentGame.DisplayName);
                       bool continueLaunch = true;
                       // OK hands over to UpdateDirectXState and abandons the launch, and Cancel
                       // just abandons it. Any other dialog result leaves continueLaunch true, so
                       // the launch goes on despite the warning.
                       switch (directXForm.ShowDialog(ParentGame.WorkItem.MainForm))
                       {
                           case DialogResult.OK:
                               this.ParentGame.SetCurrentState(this, new UpdateDirectXState(ParentGame, false));
                               continueLaunch = false;
                               break;
                           case DialogResult.Cancel:
                               continueLaunch = false;
                               break;
                       }
                       // The "show again" choice is stored whichever button was pressed, so
                       // turning the warning off sticks even when the launch is cancelled.
                       ParentGame.AddendumData.ShowDirectXWarning = directXForm.ShouldShowAgain;
                       if (!continueLaunch)
                           return;
                   }
                   else
                   {
                       //------------------- Clean up the DirectX folder for later. In English, once DirectX is installed, 
                       //we can delete the DXSETUP folder-------------------//
                       try
                       {
                           // This branch runs only when the DirectX requirements are met. The
                           // setup folder is removed recursively, and any failure is ignored so
                           // that it never blocks the launch.
                           if (Directory.Exists(ParentGame.CurrentInstallDirectory + "\\DXSETUP"))
                           {
                               Directory.Delete(ParentGame.CurrentInstallDirectory + "\\DXSETUP", true);
                           }
                       }
                       catch
                       {//fails to clean up DX
                       }
                   }
               }
               #endregion

               if (ParentGame.EULAUrl != null)
               {
                   // The EULA is shown when the game has never been played, or when it was last
                   // played before the last update. For example, LastPlayedDate null shows it;
                   // played at 10:00 and updated at 11:00 shows it; a set LastPlayedDate with a
                   // null LastUpdatedDate does not.
                   if (ParentGame.LastPlayedDate == null || (ParentGame.LastPlayedDate != null && ParentGame.LastUpdatedDate != null && ParentGame.LastPlayedDate < ParentGame.LastUpdatedDate))
                   {
                       // Region and language are added to the configured URL before it is handed
                       // to the form as a Uri.
                       string eulaUrl = GlobalizationUtilities.AddRegionAndLanguageToUrl(ParentGame.EULAUrl);

                       EULAForm form = new EULAForm(false)
                                           {
                                               EULAText = SR.EULAGameText,
                                               EULATitle = SR.EULATitleText(ParentGame.DisplayName),
                                               DeclineButtonText = SR.EULADeclineButtonText,
                                               MinimizeBox = false,
                                               Url = new Uri(eulaUrl),
                                               StartPosition = FormStartPosition.CenterScreen
                                           };
                       // Declining returns before LastPlayedDate is updated, so the EULA comes up
                       // again on the next attempt. Any other result continues the launch.
                       if (form.ShowDialog(ParentGame.WorkItem.MainForm) == DialogResult.Cancel)
                       {
                           return;
                       }
                   }
               }
               // This is stamped before the process is started, so the EULA stays hidden until the
               // next update even if the start later fails.
               ParentGame.LastPlayedDate = DateTime.Now;

               // Full as its name says: an install folder relative to the launcher's folder (Games.xml
               // search paths) must not be resolved against the game's working directory instead.
               string exeFullPath = Path.GetFullPath(Path.Combine(ParentGame.CurrentInstallDirectory, ParentGame.ExecutableFilename));
               // ExeLaunch replaces the computed path only when it is set and names an existing
               // file. It is used exactly as written, without GetFullPath.
               if (!string.IsNullOrEmpty(ParentGame.GameData.ExeLaunch) && File.Exists(ParentGame.GameData.ExeLaunch))
               {
                   exeFullPath = ParentGame.GameData.ExeLaunch;
               }

               ProcessStartInfo pi = new ProcessStartInfo(exeFullPath);
               // The working directory stays the install directory even when ExeLaunch points
               // somewhere else.
               pi.WorkingDirectory = ParentGame.CurrentInstallDirectory;

               pi.Arguments = "";
               // Stub arguments are used for one launch only. They are cleared right after being
               // copied, so the next launch does not repeat them.
               if (ParentGame.StubGameArguments != null)
               {
                   pi.Arguments = ParentGame.StubGameArguments;
                   ParentGame.StubGameArguments = null;
               }

               //get exe args from xml file
               pi.Arguments += " " + ParentGame.GameData.ExeArguments + " ";

               // Each piece is padded with spaces, and a null piece adds nothing between them. For
               // example, stub "a", configured "b" and null user arguments give "a b   ", which
               // the Trim before the placeholder step turns into "a b".
               pi.Arguments += " " + ParentGame.UserGameArguments + " ";
               // This document is reused for the login notice downloads below. With a null
               // XmlResolver, external resources such as DTDs are not fetched while loading.
               XmlDocument xDoc = new XmlDocument();
               xDoc.XmlResolver = null;
               // This becomes true only when the game ID is in the filter list and the filter step
               // finishes without an exception. It decides whether the localized login notices are
               // downloaded later.
               bool ncUser = false;
               if (ParentGame.UseOnlineArguments == true)
               {
                   // The patch server root starts as the server root's default value and is
                   // replaced by a value whose Regions matches the launcher region. The loop never
                   // breaks, so the last match wins. PatchData.Item is cast to
                   // PatchDataTypeInline, so it must be of that type.
                   string patchSite = ((string)(((PatchDataTypeInline)(ParentGame.m_gameData.PatchData.Item)).Servers.ServerRoot.DefaultValue));
                   if (((PatchDataTypeInline)(ParentGame.m_gameData.PatchData.Item)).Servers.ServerRoot.Value != null)
                   {
                       foreach (RegionBasedValueValue value in ((PatchDataTypeInline)(ParentGame.m_gameData.PatchData.Item)).Servers.ServerRoot.Value)
                       {
                           // The launcher region's enum name is compared with the Regions string
                           // by exact, case-sensitive equality. For example, region EU matches
                           // "EU" but not "eu" or a list such as "EU,US".
                           if (LauncherConfigurationManager.LauncherSettings.Region.ToString() == value.Regions)
                               patchSite = value.DefaultValue;
                       }
                   }

                   // The file name is appended directly, so patchSite has to end with a path
                   // separator for the URL to be correct.
                   string xmlFileUrl = patchSite + "Additions.xml";

                   #region Look for reachable url to download online arguments, and build Arguments from/
                   XmlDocument onlineDoc = new XmlDocument();
                   onlineDoc.XmlResolver = null;
                   try
                   {

                       // Any failure in this block goes to the catch below, which falls back to
                       // the cached copy: an unreachable or malformed document, a result with no
                       // arguments, or a failed save.
                       onlineDoc.Load(xmlFileUrl);

                       string xmlArgs = GetAdditionalCommandLineArgs(onlineDoc);
                       if (xmlArgs == null)
                       {
                           // Throwing here sends a document without usable arguments down the same
                           // cache fallback as an unreachable server.
                           throw new Exception();
                       }
                       else
                       {
                           pi.Arguments += xmlArgs;
                       }
                       // The document is cached beside the launcher only after its arguments have
                       // been applied, so the cache always comes from a download that parsed.
                       onlineDoc.Save(ParentGame.LastStartLocation + "\\addcache.xml");//cache the file. Created in launcher start, and cleaned up on launcher exit
                   }
                   catch //failed to get arguments from weburl. check for cache file.
                   {
                       // In this fallback, true means that no usable arguments were found: either
                       // there is no cache file, or the cached file yields no arguments.
                       bool cachedArgumentsExist = false;
                       if (File.Exists(ParentGame.LastStartLocation + "\\addcache.xml"))//check for cache file
                       {
                           onlineDoc.Load(ParentGame.LastStartLocation + "\\addcache.xml");
                           string xmlArgs = GetAdditionalCommandLineArgs(onlineDoc);
                           if (xmlArgs == null)
                           {
                               cachedArgumentsExist = true;
                           }
                           else
                           {
                               pi.Arguments += xmlArgs;
                           }
                       }
                       else
                       {
                           cachedArgumentsExist = true;
                       }

                       // authenticate cached result or failure pass through.
                       if (cachedArgumentsExist)
                       {
                           // Without online or cached arguments the launch is abandoned. The
                           // failure is logged, the parent moves to ErrorState, and no process is
                           // started.
                           Logger.LogAndSwallowException("There was an error while launching the game: " + ParentGame.ToString()
                               + " /n Could not find authentication data online or locally",
                               new Exception("additional game arguments not found"));

                           if (ParentGame != null)
                           {
                               ParentGame.SetCurrentState(this, new ErrorState(ParentGame, new Exception("Could find authentication data online or locally \nThe patching server might be down. \n We are sorry for the inconvenience, please try again later!"), true));
                           }
                           // if we haven't authenticated, don't start the game
                           return;
                       }
                   }
                   #endregion


                   //Filters are configured for aion only.
                   #region filter checker
                   try
                   {
                       // Filters are downloaded only for a fixed set of six game IDs, compared
                       // exactly and case-sensitively.
                       if (//download filters if Aion is the game.
                           ParentGame.ID == "Aion"
                           || ParentGame.ID == "AionEU"
                           || ParentGame.ID == "Aion(QA)"
                           || ParentGame.ID == "AionEU(QA)"
                           || ParentGame.ID == "AionPTS(QA)"
                           || ParentGame.ID == "AionPTS")
                       {

                           WebClient webClient = new WebClient();
                           // The download target is a relative file name, so it is resolved
                           // against the process's current working directory.
                           webClient.DownloadFile("http://static.publisher.example/launcher/AionFilterLine.dat", "FilterData.dat");
                           webClient.Dispose();
                           // CodeBase is a file URI. Taking its directory and stripping the
                           // "file:\" prefix gives the entry assembly's folder as a plain path,
                           // which the existence check uses.
                           string currentDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().CodeBase);
                           currentDirectory = currentDirectory.Replace(@"file:\", "");

                           if (File.Exists(currentDirectory + "\\" + "FilterData.dat"))
                           {
                               string filterOutput = ParentGame.LastStartLocation + "\\Data\\Strings\\AionFilterLine.dat";
                               if (File.Exists(filterOutput))
                               {
                                   // File.Move fails if the destination already exists, so the old
                                   // filter file is made Normal, which clears read-only, and
                                   // deleted first.
                                   File.SetAttributes(filterOutput, FileAttributes.Normal);
                                   File.Delete(filterOutput);
                               }
                               File.Move(currentDirectory + "\\" + "FilterData.dat", filterOutput);

                           }
                           // This flag is set even when the downloaded file was not found for the
                           // move. Any exception in the filter step is logged, leaves the flag
                           // false and lets the launch continue.
                           ncUser = true;
                       }
                   }
                   catch (Exception ex)
                   {
                       Logger.LogAndSwallowException(ex);
                       ncUser = false;
                   }
                   #endregion

               }

               // The flag is cleared for this launch. It is set back to true only on the paths
               // below that rebuild the language file and return without starting the game.
               m_bForceCheckUpdates = false;

               #region LocalizationComponents.ini file updater
               if (ParentGame.UseLanguageSelection == true)
               {
                   bool tryAllAgain = false;
                   bool english = false;
                   // The paths join the base folder with forward slashes, which Windows file APIs
                   // accept alongside backslashes.
                   string localizationComponentPath = ParentGame.LastStartLocation + "/L10N/components/LocalizationComponents.ini";

                   //create a file path if one does not exist
                   if (!Directory.Exists(ParentGame.LastStartLocation + "/L10N/components"))
                       Directory.CreateDirectory(ParentGame.LastStartLocation + "/L10N/components");

                   // The loop runs at most twice. A first failure either rebuilds the INI from the
                   // launcher language and returns, or shows the language picker and tries again.
                   // A second failure ends in ErrorState.
                   while (true)
                   {
                       try
                       {
                           if (File.Exists(localizationComponentPath))
                           {
                               //Parsing setup for languages
                               IniHandler.IniHandler ihandler = new IniHandler.IniHandler(localizationComponentPath);

                               //read from current Ini file
                               string[] readsections = ihandler.ReadSections();
                               // Only the first section name picks the language, and it selects
                               // both the -lang switch and the notice folder. An unrecognized name
                               // throws into the catch below, just like a missing file.
                               if (readsections[0] == "fr_language")
                               {//pass -lang:fra to arguments and download FR loginnotice.xml to current aion game directory.
                                   pi.Arguments += " -lang:fra";
                                   // Login notices are downloaded only for games whose filter step
                                   // succeeded. The -lang switch is added either way.
                                   if (ncUser == true && xDoc != null)
                                   {
                                       if (!Directory.Exists(ParentGame.LastStartLocation + "/L10N/FRA/data/ui"))
                                           Directory.CreateDirectory(ParentGame.LastStartLocation + "/L10N/FRA/data/ui");

                                       #region Download and parse loginnotice.xml file.
                                       try
                                       {
                                           
                                           // A failed notice download or save is ignored, so the
                                           // language switch still applies and the launch
                                           // continues.
                                           xDoc.Load("http://launcher.publisher.example/Aion/FR/loginnotice.xml");
                                           xDoc.Save(ParentGame.LastStartLocation + "/L10N/FRA/data/ui/loginnotice.xml");
                                       }
                                       catch { }
                                       #endregion
                                   }
                               }
                               else if (readsections[0] == "de_language")
                               {//pass -lang:deu to arguments and download DE loginnotice.xml to current aion game directory.
                                   pi.Arguments += " -lang:deu";
                                   if (ncUser == true && xDoc != null)
                                   {
                                       if (!Directory.Exists(ParentGame.LastStartLocation + "/L10N/DEU/data/ui"))
                                           Directory.CreateDirectory(ParentGame.LastStartLocation + "/L10N/DEU/data/ui");

                                       #region Download and parse loginnotice.xml file.
                                       try
                                       {
                                           
                                           xDoc.Load("http://launcher.publisher.example/Aion/DE/loginnotice.xml");
                                           xDoc.Save(ParentGame.LastStartLocation + "/L10N/DEU/data/ui/loginnotice.xml");
                                       }
                                       catch { }
                                       #endregion
                                   }
                               }
                               else if (readsections[0] == "en_language")
                               {//pass -lang:enu to arguments and download EN loginnotice.xml to current aion game directory.
                                   pi.Arguments += " -lang:enu";
                                   if (ncUser == true && xDoc != null)
                                   {
                                       if (!Directory.Exists(ParentGame.LastStartLocation + "/L10N/ENU/data/ui"))
                                           Directory.CreateDirectory(ParentGame.LastStartLocation + "/L10N/ENU/data/ui");

                                       #region Download and parse loginnotice.xml file.
                                       try
                                       {
                                           // For English, the US region loads one notice source
                                           // and every other region loads the other. Both are
                                           // saved to the same ENU path.
                                           if (LauncherConfigurationManager.LauncherSettings.Region == LauncherRegion.US)
                                           {
                                               xDoc.Load("http://launcher.publisher.example/Aion/EN-NA/loginnotice.xml");
                                           }
                                           else
                                           {
                                               xDoc.Load("http://launcher.publisher.example/Aion/EN-EU/loginnotice.xml");
                                           }
                                           xDoc.Save(ParentGame.LastStartLocation + "/L10N/ENU/data/ui/loginnotice.xml");
                                       }
                                       catch { }
                                       #endregion
                                   }
                               }
                               else//error case, we dont' support other languages.
                               {
                                   // Throwing here reaches the recovery logic in the catch, which
                                   // rebuilds the file or asks the user.
                                   throw new Exception();
                               }
                           }
                           else
                           {
                               // A missing INI file is handled the same way as an unsupported
                               // language.
                               throw new Exception()
                               ;
                           }
                       }
                       catch
                       {
                           // tryAllAgain is set only after the picker has been shown. Failing
                           // again means even the user's choice gave no readable file, so the
                           // launch ends in ErrorState.
                           if (tryAllAgain)
                           {
                               if (ParentGame != null)
                               {
                                   ParentGame.SetCurrentState(this, new ErrorState(ParentGame, new Exception("Could not load language! Please make sure the Launcher has write access to the games install directory."), true));
                               }

                               return;
                           }
                           else
                           {
                               // When the launcher language is English, German or French, a
                               // matching INI is written, the force-update flag is set, and the
                               // method returns without starting the game on this call.
                               LauncherLanguage lang = GlobalizationUtilities.GetLauncherLanguage();
                               if (lang == LauncherLanguage.en && english == false)
                               {//English case - create new en localization file
                                   LanguageForm.BuildLanguageINIFile(localizationComponentPath, "English");
                                   m_bForceCheckUpdates = true;
                                   return;
                               }
                               else if (lang == LauncherLanguage.de && english == false)
                               {//German case - create new de localization file
                                   LanguageForm.BuildLanguageINIFile(localizationComponentPath, "German");
                                   m_bForceCheckUpdates = true;
                                   return;
                               }
                               else if (lang == LauncherLanguage.fr && english == false)
                               {//French case - create new fr localization file
                                   LanguageForm.BuildLanguageINIFile(localizationComponentPath, "French");
                                   m_bForceCheckUpdates = true;
                                   return;
                               }
                               else
                               {
                                   // For any other launcher language, the user picks through a
                                   // modal LanguageForm that writes to the same path. The loop
                                   // then reads the file again, and tryAllAgain turns a second
                                   // failure into an error instead of another prompt.
                                   tryAllAgain = true;

                                   LanguageForm languageSelectForm = new LanguageForm(localizationComponentPath);
                                   languageSelectForm.ShowDialog();

                                   continue;
                               }
                           }
                       }
                       // The language has been read, so the retry loop is left and argument
                       // building continues.
                       break;
                   } //end while loop
               }
               #endregion

               // take out the extra spaces added above.
               pi.Arguments = pi.Arguments.Trim();

               // Placeholders are replaced only when auth data is given. Replace is case-sensitive
               // and swaps every occurrence; for example, "-p %ServerPort%" with port 1234 becomes
               // "-p 1234".
               if (authData != null)
               {
                   pi.Arguments = pi.Arguments.Replace("%AccountId%", authData.AccountId);
                   pi.Arguments = pi.Arguments.Replace("%SubscriptionId%", authData.SubscriptionId);
                   pi.Arguments = pi.Arguments.Replace("%Token%", authData.Token.ToString());
                   pi.Arguments = pi.Arguments.Replace("%ServerIp%", authData.GameServer.Address.ToString());
                   pi.Arguments = pi.Arguments.Replace("%ServerPort%", authData.GameServer.Port.ToString());
               }
               else if (pi.Arguments.Contains("%AccountId%")
                   || pi.Arguments.Contains("%SubscriptionId%")
                   || pi.Arguments.Contains("%Token%")
                   || pi.Arguments.Contains("%ServerIp%")
                   || pi.Arguments.Contains("%ServerPort%"))
               {
                   // Without auth data, the placeholders stay in the arguments literally. Only a
                   // warning is logged, and the game is still started.
                   Logger.LogWarning("Arguments contains at least one auth constant, but there was no auth data to pass: " + pi.Arguments);
               }

               //clean up the game data during the last attempted content patching.
               if (ParentGame.IncrementalPatches == null && ParentGame.DeletePatches && !ParentGame.IsPatching)
               {
                   // A null UserGameArguments counts as not containing -nocleanup, so cleanup goes
                   // ahead.
                   if (ParentGame.UserGameArguments == null || (ParentGame.UserGameArguments != null && !ParentGame.UserGameArguments.Contains("-nocleanup")))
                   {
                       try
                       {
                           string patchDirectory = ParentGame.CurrentInstallDirectory;
                           if (Directory.Exists(patchDirectory + "\\~PS"))
                           {
                               // Every file in the staging folder is made Normal first, so
                               // read-only or hidden files do not block the recursive delete.
                               string[] files_cleanup_one = Directory.GetFiles(patchDirectory + "\\~PS", "*.*", System.IO.SearchOption.AllDirectories);
                               foreach (string files in files_cleanup_one)
                               {
                                   File.SetAttributes(files, System.IO.FileAttributes.Normal);
                               }

                               Directory.Delete(patchDirectory + "\\~PS", true);
                           }

                           string[] files_cleanup_two = Directory.GetFiles(patchDirectory);
                           foreach (string files in files_cleanup_two)
                           {
                               // Only files directly in the install folder are examined. The test
                               // is Contains on the full path, not an extension match.
                               if (files.Contains(".ncpatch") || files.Contains(".tmp"))
                               {
                                   File.SetAttributes(files, System.IO.FileAttributes.Normal);
                                   File.Delete(files);
                               }
                           }
                       }
                       catch
                       {
                           // A cleanup failure is only logged, and the launch goes on.
                           Logger.LogWarning("Could NOT Remove Game ~PS directory, hidden files, or .ncpatches");
                       }
                   }
               }


               Process proc = null;
               try
               {
                   proc = new Process();
                   proc.StartInfo = pi;
                   // Without the shell, the file is run directly as an executable, with the
                   // working directory and arguments set above.
                   proc.StartInfo.UseShellExecute = false;

                   // EnableRaisingEvents is needed for Exited to fire. The handler is attached
                   // before Start, so even a very quick exit reaches HandleGameExit.
                   proc.EnableRaisingEvents = true;
                   proc.Exited += new EventHandler(ParentGame.HandleGameExit);

                   // The process is registered before Start so that it is tracked as soon as it
                   // runs. If starting fails, the catch removes it again.
                   ParentGame.LaunchedProcesses.Add(proc);

                   // The start metric is recorded before Start is called, so it is logged even if
                   // Start then throws.
                   ParentGame.WorkItem.MetricsLogger.GameStarted(ParentGame.ID);

                   proc.Start();

                   //After starting the game, tell parent item about running process
                   ParentGame.OnProcessStarted(proc);
               }
               catch (Exception ex)
               {
                   Logger.LogAndSwallowException("There was an error while launching the game: " + ParentGame.ToString(), ex);
                   if (proc != null)
                       ParentGame.LaunchedProcesses.Remove(proc);
                   // After logging and removing the process from the list, the exception is
                   // rethrown, so the caller still sees the failed launch.
                   throw;
               }
           }

           /// <summary>
           /// Reads the first Arguments element. For non-EU regions it returns the trimmed Value of
           /// that element's first child, which is expected to be a text node. For EU it scans the
           /// siblings after that first child for the first node whose first attribute value is
           /// "EU", and returns its inner text, or an empty string if none matches. For example,
           /// "&lt;Arguments&gt; -a &lt;R r="EU"&gt;-b&lt;/R&gt;&lt;/Arguments&gt;" gives "-a" for
           /// US and "-b" for EU. A null document or any exception gives null.
           /// </summary>
           private string GetAdditionalCommandLineArgs(XmlDocument xDoc)
           {
               if (xDoc == null)
               {
                   return null;
               }

               string commandLine = string.Empty;
               LauncherSettings settings = LauncherConfigurationManager.LauncherSettings;

               try
               {
                   // If there is no Arguments element, Item(0) returns null and dereferencing it
                   // throws. An empty element has a null FirstChild. Both cases end in the catch
                   // and return null.
                   XmlNode arguments = xDoc.GetElementsByTagName("Arguments").Item(0).FirstChild;
                   if (settings.Region == LauncherRegion.EU)
                   {  //EU
                       // The first child is skipped, because in the EU layout it is the text used
                       // for other regions.
                       arguments = arguments.NextSibling; //for EU

                       for (; arguments != null; arguments = arguments.NextSibling)
                       {
                           // Only the first attribute is checked, and it is matched by value
                           // alone, whatever the attribute's name.
                           if (arguments.Attributes.Count > 0 && arguments.Attributes[0].Value == "EU")
                           {
                               commandLine = arguments.InnerText.Trim();
                               break;
                           }
                       }
                   }
                   else
                   { //US
                       // If the first child is an element instead of text, its Value is null and
                       // Trim throws, which returns null.
                       commandLine = arguments.Value.Trim();
                   }
                   return commandLine;
               }
               catch
               {
                   return null;
               }
           }

           #endregion
       }

       /// <summary>
		/// The game is ready to play and has updates available.
		/// </summary>
       public class ReadyToPlayUpdateState : LaunchableState, ICanApplyPatchState, ICanRepairState
       {
           /// <summary>
           /// The patches passed to the constructor are handed unchanged to the download state.
           /// </summary>
           private DownloadablePatchApplicationInfo[] m_patchesToDownload;

           public ReadyToPlayUpdateState(GameItem parent, DownloadablePatchApplicationInfo[] patchesToDownload)
               : base(parent)
           {
               m_patchesToDownload = patchesToDownload;
           }

           public override GameItemState.Status StateStatus
           {
               get { return GameItemState.Status.ReadyToPlay; }
           }

           public override string StateText
           {
               get { return SR.ReadyToPlayStateText; }
           }


           /// <summary>
           /// Offers the base launch commands, plus a repair command when the game can be repaired.
           /// </summary>
           public override Command[] GetValidCommands()
           {
               List<Command> validCommands = new List<Command>();

               validCommands.AddRange(base.GetValidCommands());

               if (ParentGame.IsRepairable)
               {
                   validCommands.Add(new RequestRepairCommand(this));
               }

               return validCommands.ToArray();
           }

           /// <summary>
           /// Behaves exactly like ForceDownloadUpdates. The repeated obsolete check does not
           /// change the result.
           /// </summary>
           public CommandResult RequestDownloadUpdates(bool startApplicationAfterDownload)
           {
               if (IsObsolete)
               {
                   return CommandResult.CommandObsolete;
               }

               return ForceDownloadUpdates(startApplicationAfterDownload);
           }

           public CommandResult ForceDownloadUpdates(bool applyPatchesAfterDownload)
           {
               if (IsObsolete)
               {
                   return CommandResult.CommandObsolete;
               }

               // The flag is passed on, and decides whether the downloaded patches are applied
               // right after the download.
               ParentGame.SetCurrentState(this, new DownloadingIncrementalUpdateState(ParentGame, m_patchesToDownload, applyPatchesAfterDownload));

               return CommandResult.Success;
           }

           public CommandResult ForceApplyPatch(string patchFilename)
           {
               if (IsObsolete)
               {
                   return CommandResult.CommandObsolete;
               }

               // Goes straight to applying one named patch file, skipping the download of the
               // patch list.
               ParentGame.SetCurrentState(this, new ApplyingUpdatesState(ParentGame, patchFilename));

               return CommandResult.Success;
           }

           public CommandResult RequestRepair()
           {
               if (IsObsolete)
               {
                   return CommandResult.CommandObsolete;
               }

               // The request first asks the work item. A refusal returns Failure without changing
               // state, while ForceRepair skips this check.
               if (!ParentGame.WorkItem.RequestRepair(ParentGame))
               {
                   return CommandResult.Failure;
               }

               return ForceRepair();
           }

           public CommandResult ForceRepair()
           {
               if (IsObsolete)
               {
                   return CommandResult.CommandObsolete;
               }

               ParentGame.SetCurrentState(this, new RepairingState(ParentGame));

               return CommandResult.Success;
           }
       }

       /// <summary>
		/// The state before the game item has been initialized.
		/// </summary>
       public class PreInitializedState : GameItemState
       {
           public PreInitializedState(GameItem parent)
               : base(parent)
           {
           }

           public override string StateText
           {
               get { return SR.PreInitializedStateText; }
           }

           public override GameItemState.Status StateStatus
           {
               get { return GameItemState.Status.NoStatusSet; }
           }

           /// <summary>
           /// Returns no commands, so nothing can be requested before the item is initialized.
           /// </summary>
           public override Command[] GetValidCommands()
           {
               List<Command> validCommands = new List<Command>();

               return validCommands.ToArray();
           }

           /// <summary>
           /// Hands off to the parent's Reset. This state does not pick the next state itself.
           /// </summary>
           public void Start()
           {
               ParentGame.Reset();
           }
       }

       /// <summary>
		/// The game is ready to be installed.
		/// </summary>
       public class ReadyToInstallState : GameItemState, ICanUninstallState
       {
           /// <summary>
           /// The object may be changed in place by the constructor, and is replaced with its
           /// substituted copy when installation starts.
           /// </summary>
           private InstallManifest m_installManifest;
           /// <summary>
           /// Passed on to InstallingState when installation begins automatically in Enter.
           /// </summary>
           private bool m_userInitiated;

           public InstallManifest InstallManifest
           {
               get { return m_installManifest; }
           }

           public ReadyToInstallState(GameItem parent, InstallManifest installManifest, bool userInitiated)
               : base(parent)
           {
               m_installManifest = installManifest;
               m_userInitiated = userInitiated;

               try
               {
                   // On Vista or later, when the launcher is not running as admin, the default
                   // install directory becomes the parent of the assembly's folder plus the last
                   // segment of the manifest default. For example, an assembly in C:\A\B\bin with
                   // default D:\G\Foo gives C:\A\B\Foo. A path without a backslash makes Remove
                   // throw, and the catch then leaves the manifest unchanged.
                   if (SystemUtilities.IsVistaOrBetter() && !SingleInstanceLauncherApp.IsAppAdmin())
                   {
                       // Modify the install directory if OS is Vista to account for UAC so symlinks work, respect new default install location
                       System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                       string unsubstutedInstallDirectory = Path.GetDirectoryName(asm.Location);
                       unsubstutedInstallDirectory = unsubstutedInstallDirectory.Remove(unsubstutedInstallDirectory.LastIndexOf('\\'));
                       string appendedInstallDirectory = m_installManifest.DefaultInstallDirectory;
                       appendedInstallDirectory = appendedInstallDirectory.Remove(0, appendedInstallDirectory.LastIndexOf('\\'));
                       unsubstutedInstallDirectory += appendedInstallDirectory;
                       // This changes the manifest object itself, so any other holder of the same
                       // instance sees the new directory.
                       m_installManifest.DefaultInstallDirectory = unsubstutedInstallDirectory;
                   }
               }
               catch
               {//failed to attach new directory path.
               }
           }

           public override GameItemState.Status StateStatus
           {
               get { return GameItemState.Status.Processing; }
           }

           public override string StateText
           {
               get { return SR.ReadyToInstallStateText; }
           }

           /// <summary>
           /// Reported straight from the manifest's total, in megabytes.
           /// </summary>
           public int DownloadSizeInMegabytes
           {
               get { return m_installManifest.TotalMegabytes; }
           }

           public string DefaultInstallDirectory
           {
               get { return m_installManifest.DefaultInstallDirectory; }
           }

           public override Command[] GetValidCommands()
           {
               List<Command> validCommands = new List<Command>();

               return validCommands.ToArray();
           }

           /// <summary>
           /// When the parent is already marked as installing, for example when resuming,
           /// installation starts at once into the stored directory without shortcuts. An empty
           /// directory clears the flag and waits for the user instead.
           /// </summary>
           public override void Enter()
           {
               base.Enter();

               GameItem gameItem = (GameItem)m_parent;
               if (gameItem.IsInstalling)
               {
                   if (string.IsNullOrEmpty(gameItem.CurrentInstallDirectory))
                   {
                       gameItem.IsInstalling = false;
                       return;
                   }

                   // Do a force install right away
                   StartInstallation(m_userInitiated, false, false, gameItem.CurrentInstallDirectory);
               }
           }

           /// <summary>
           /// The text substitutions are applied with the chosen directory before InstallingState
           /// receives the manifest. Returns true only if the parent's current state is an
           /// InstallingState after the switch.
           /// </summary>
           public bool StartInstallation(bool userInitiated, bool installDesktopShortcuts, bool installStartMenuShortcuts, string installationDirectory)
           {
               m_installManifest = InstallUtilities.PerformTextSubstitutions(m_installManifest, installationDirectory);
               ParentGame.SetCurrentState(this, new InstallingState(ParentGame, m_installManifest, installationDirectory, installStartMenuShortcuts, installDesktopShortcuts, userInitiated));

               return ParentGame.CurrentGameState is InstallingState;
           }

           public override void Exit()
           {
               base.Exit();
           }

           /// <summary>
           /// If the configuration allows uninstalling through the launcher and the game is
           /// installed or installing, it is uninstalled on demand. Otherwise the parent just moves
           /// to NotInstalledState. Both paths return Success.
           /// </summary>
           public CommandResult ForceCancel()
           {
               if (IsObsolete)
               {
                   return CommandResult.CommandObsolete;
               }

               // Uninstall the game through the launcher only if the config file says so.
               if (ParentGame.CanBeUninstalledThroughLauncher && (ParentGame.IsInstalled || ParentGame.IsInstalling))
               {
                   ParentGame.UninstallOnDemand(true);
               }
               else
               {
                   ParentGame.SetCurrentState(this, new NotInstalledState(ParentGame));
               }
               
               return CommandResult.Success;
           }

           public CommandResult RequestUninstall()
           {
               // We can only uninstall if we're in the ready to install state, which means
               // the game is not yet installed or its download/install process was stopped.
               return ForceCancel();
           }

           public CommandResult ForceUninstall()
           {
               // We can only uninstall if we're in the ready to install state, which means
               // the game is not yet installed or its download/install process was stopped.
               return ForceCancel();
           }
       }

       /// <summary>
		/// Removes the game's files, shortcuts and registry entries.
		/// </summary>
       public partial class UninstallingState : LaunchableState
       {
           /// <summary>
           /// Kept in a field so that the background deletion and its progress reporting outlive
           /// Enter.
           /// </summary>
           private DirectoryDeleter m_directoryDeleter;
           /// <summary>
           /// When false, the install folder is kept, and only shortcuts and registry entries are
           /// removed.
           /// </summary>
           private bool m_deleteFolderContents;

           /// <summary>
           /// Resource hints for this state: high CPU and low bandwidth.
           /// </summary>
           public override ResourceLoad CPULoad
           {
               get { return ResourceLoad.High; }
           }

           public override ResourceLoad BandwidthLoad
           {
               get { return ResourceLoad.Low; }
           }

           public UninstallingState(GameItem parent, bool deleteFolderContents)
               : base(parent)
           {
               m_deleteFolderContents = deleteFolderContents;
           }

           public override GameItemState.Status StateStatus
           {
               get { return GameItemState.Status.Processing; }
           }

           public override string StateText
           {
               get { return SR.UninstallingStateText; }
           }

           /// <summary>
           /// No commands are offered while uninstalling.
           /// </summary>
           public override Command[] GetValidCommands()
           {
               List<Command> validCommands = new List<Command>();

               return validCommands.ToArray();
           }

           /// <summary>
           /// The patcher is destroyed and the installing flag cleared before anything is deleted.
           /// After that, either a background folder delete starts, or the remaining cleanup runs
           /// at once. If anything throws, the catch still attempts the remaining cleanup and
           /// clears the install directory. The finally logs the uninstall metric in every case,
           /// even before a background delete has finished.
           /// </summary>
           public override void Enter()
           {
               try
               {
                   base.Enter();

                   ParentGame.DestroyPatcher();
                   ParentGame.IsInstalling = false;

                   if (m_deleteFolderContents && Directory.Exists(ParentGame.CurrentInstallDirectory))
                   {
                       // A special directory, as judged by DirectoryUtilities, is not deleted. The
                       // user is told, and only shortcuts and registry entries are removed;
                       // DeleteEverythingElse checks again and skips the folder.
                       if (DirectoryUtilities.IsSpecialDirectory(ParentGame.CurrentInstallDirectory))
                       {
                           LauncherMessageBox.Show(SR.ErrorCantDeleteSpecialDirectory(ParentGame.CurrentInstallDirectory));

                           DeleteEverythingElse();
                           ParentGame.CurrentInstallDirectory = null;
                       }
                       else
                       {
                           // The deleter is set as the mirrored progress notifier, so the parent
                           // game's progress display follows the deletion.
                           m_directoryDeleter = new DirectoryDeleter(null);
                           // Set "BugHuntingServiceURL" to null here because we don't want to upload
                           // the uninstalled files, just the log.
                           ParentGame.MirroredProgressNotifier = m_directoryDeleter;
                           // Completion is reported to DeleteDirectoryCallback. On this path,
                           // Enter neither runs DeleteEverythingElse nor clears
                           // CurrentInstallDirectory.
                           m_directoryDeleter.BeginDeleteDirectory(new DirectoryInfo(ParentGame.CurrentInstallDirectory),
                               new AsyncCallback(DeleteDirectoryCallback));
                       }
                   }
                   else
                   {
                       // Either folder deletion was not requested or the folder no longer exists,
                       // so cleanup runs right away and the install directory is forgotten.
                       DeleteEverythingElse();
                       ParentGame.CurrentInstallDirectory = null;
                   }
               }
               catch (Exception)
               {
                   try
                   {
                       DeleteEverythingElse();
                   }
                   catch (Exception)
                   {
                   }
                   finally
                   {
                       ParentGame.CurrentInstallDirectory = null;
                   }
               }
               finally
               {
                   ParentGame.WorkItem.MetricsLogger.GameUninstalled(ParentGame.ID);
               }
           }

           /// <summary>
           /// The folder is deleted only when deletion was requested, the folder exists and it is
           /// not a special directory, and a failure there is ignored. Shortcuts and registry
           /// entries are read from the game's uninstall key, so they are removed before the
           /// uninstall subkey tree for this game ID is deleted last.
           /// </summary>
           private void DeleteEverythingElse()
           {
               try
               {
                   if (m_deleteFolderContents && Directory.Exists(ParentGame.CurrentInstallDirectory)
                       && !DirectoryUtilities.IsSpecialDirectory(ParentGame.CurrentInstallDirectory))
                   {
                       Directory.Delete(ParentGame.CurrentInstallDirectory, true);
                   }
               }
               catch
               {
               }

               DeleteShortcuts();
               DeleteRegistryEntries();
               DeleteUninstallRegistryKey();
           }

           /// <summary>
           /// A missing uninstall key means there is nothing to delete. A failure is logged, and
           /// the entry stays in Add/Remove Programs.
           /// </summary>
           private void DeleteUninstallRegistryKey()
           {
               RegistryKey hkcuUninstallKey = InstallUtilities.GetHKCUUninstallRegistryKey(false);
               try
               {
                   if (hkcuUninstallKey != null)
                   {
                       hkcuUninstallKey.DeleteSubKeyTree(InstallUtilities.GetUninstallRegistrySubKeyName(ParentGame.ID));
                   }
               }
               catch (Exception e)
               {
                   Logger.LogAndSwallowException("Could not delete the uninstall key, so it will remain in Add/Remove programs.",
                       e);
               }
           }

           /// <summary>
           /// Values whose names start with "TALNOVIO-Shortcut" hold shortcut file paths. Each one
           /// that exists is deleted, and a failure on one is logged without stopping the rest. The
           /// default desktop and Start menu shortcuts are removed afterwards in any case.
           /// </summary>
           private void DeleteShortcuts()
           {
               // Start by deleting the shortcuts that we know about
               RegistryKey hkcuUninstallKey = InstallUtilities.GetHKCUUninstallRegistryKey(ParentGame, false);
               if (hkcuUninstallKey != null)
               {
                   string[] valueNames = hkcuUninstallKey.GetValueNames();
                   foreach (string valueName in valueNames)
                   {
                       if (valueName.StartsWith("TALNOVIO-Shortcut"))
                       {
                           string shortcutFilePath = "";
                           try
                           {
                               shortcutFilePath = hkcuUninstallKey.GetValue(valueName) as string;
                               if (!String.IsNullOrEmpty(shortcutFilePath))
                               {
                                   if (File.Exists(shortcutFilePath))
                                   {
                                       File.Delete(shortcutFilePath);
                                   }
                               }
                           }
                           catch (Exception e)
                           {
                               Logger.LogAndSwallowException("Couldn't delete one of the shortcuts referenced in the registry: " + shortcutFilePath,
                                   e);
                           }
                       }
                   }
               }

               // Then delete the default desktop and start menu shortcuts
               InstallUtilities.DeleteShortcutIfExists(ParentGame, InstallUtilities.ShortcutType.Desktop);
               InstallUtilities.DeleteShortcutIfExists(ParentGame, InstallUtilities.ShortcutType.StartMenu);
           }

           /// <summary>
           /// Collects registry paths to remove. When running as admin, tagged entries are deleted
           /// directly; otherwise they are queued, along with the INI-listed key and fixed keys for
           /// two game IDs. Each queued path that currently opens is added to a DelReg argument
           /// string, and if the string is not empty the deletion helper is run.
           /// </summary>
           private void DeleteRegistryEntries()
           {
               // Delete the registry entries that we know about
               RegistryKey hkcuUninstallKey = InstallUtilities.GetHKCUUninstallRegistryKey(ParentGame, false);

               // get the entries listed during the install, which are the reg entries tagged TALNOVIO-RegistryKey
               SystemUtilities.AdditionalNCAccessArguments = "";

               // Holds the paths that are deleted in one batch at the end of this method.
               List<string> list = new List<string>();


               if (hkcuUninstallKey != null)
               {
                   string[] valueNames = hkcuUninstallKey.GetValueNames();
                   foreach (string valueName in valueNames)
                   {
                       if (valueName.StartsWith("TALNOVIO-RegistryKey"))
                       {
                           string registryPath = hkcuUninstallKey.GetValue(valueName) as string;

                           // With admin rights, each tagged path is deleted right away, and it is
                           // not added to the batch list.
                           if (SingleInstanceLauncherApp.IsAppAdmin())
                           {
                               RegistryUtilties.DeleteKeyOrValue(registryPath);
                           }
                           else
                           {
                               string patcherKey = "";
                               // Fills patcherKey through its ref parameter. Every "\patcherKey"
                               // segment is then cut out of the tagged path; for example,
                               // "HKEY_CURRENT_USER\Software\X\Sub" with key "Sub" becomes
                               // "HKEY_CURRENT_USER\Software\X".
                               ParentGame.GetSupposidRegKey(ref patcherKey);

                               if (registryPath.Contains(@"\" + patcherKey))//Since SubKeys are created after the iniHandler
                               {
                                   registryPath = registryPath.Replace(@"\" + patcherKey, "").Trim();
                               }

                               list.Add(registryPath);
                           }
                       }
                   }
               }

               // get the key listed in the INI
               string missedString = "";

               // Only the return value is used here. The ref output is ignored.
               string supposidlyRegistryPath = ParentGame.GetSupposidRegKey(ref missedString);

               // The INI-listed key is always queued, whether or not the launcher is running as
               // admin.
               list.Add(supposidlyRegistryPath);

               if (ParentGame.ID == "Lineage1")
               {//also delete the Lineage1 keys
                   // The native SOFTWARE paths are used only for a 32-bit process on a 32-bit
                   // system. A 64-bit process, or a 32-bit process on 64-bit Windows, gets the
                   // Wow6432Node paths instead.
                   if (IntPtr.Size * 8 == 32 && !SingleInstanceLauncherApp.Is32BitProcessOn64BitProcessor())
                   {
                       list.Add(@"HKEY_LOCAL_MACHINE\SOFTWARE\TALNOVIO Soft\Lineage");
                       list.Add(@"HKEY_LOCAL_MACHINE\SOFTWARE\PlayNC\Lineage");
                   }
                   else
                   {
                       list.Add(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\TALNOVIO Soft\Lineage");
                       list.Add(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\PlayNC\Lineage");
                   }
               }
               if (ParentGame.ID == "Lineage2")
               {
                   // The same bitness rule chooses between native and Wow6432Node paths for the
                   // second game ID.
                   if (IntPtr.Size * 8 == 32 && !SingleInstanceLauncherApp.Is32BitProcessOn64BitProcessor())
                   {
                       list.Add(@"HKEY_LOCAL_MACHINE\SOFTWARE\PriraVio\L2Client_us");
                       list.Add(@"HKEY_LOCAL_MACHINE\SOFTWARE\PriraVio\Lineage2");
                   }
                   else
                   {
                       //Seven Fix
                       list.Add(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\PriraVio\L2Client_us");
                       //Xp Fix
                       list.Add(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\PriraVio\Lineage2");
                   }
               }

               if (list.Count > 0)
               {
                   foreach (string tempPath in list)
                   {
                       // Only keys that can currently be opened are added to the batch, so paths
                       // that are already gone are skipped.
                       RegistryKey registryKey = RegistryUtilties.OpenSubKey(tempPath);
                       if (registryKey != null)
                       {
                           string checkPath = tempPath;

                           //last minute reg key name fix. May fix a client bug of having some empty registry arguments in uninstaller.
                           RegistryUtilties.checkRegKeyName(ref checkPath);

                           // a quote would break out of the quoted DelReg argument
                           if (checkPath == null || !checkPath.Contains("\""))
                           {
                               // Arguments are added to the shared ExtraDELRegArgs string, which
                               // this method does not reset, in the form DelReg "path" followed by
                               // a space.
                               RegistryUtilties.ExtraDELRegArgs = RegistryUtilties.ExtraDELRegArgs + "DelReg \"" + checkPath + "\" ";
                           }
                       }
                   }

                   // The helper runs only when something was queued. NCAccessWarning is called
                   // first, then NCAccessDeleteRegKey runs the accumulated arguments.
                   if (RegistryUtilties.ExtraDELRegArgs != "")
                   {
                       NCAccessWarning();
                       RegistryUtilties.NCAccessDeleteRegKey();
                   }
               }
           }
       }
   }
}
