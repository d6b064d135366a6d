/*
 * Finds crash files, tracks them under GUID-prefixed names and packs them into a report.
 * BuildFileList either searches DumpFolder for each '|'-separated pattern or reads a custom XML
 * manifest listing files, comments and a category. Every file added to a FileList is moved at once
 * to "<dir>\<guid><name>". Sweep then merges XML embedded in the launcher's error output, writes
 * manifest.xml through Manifest, compresses everything, and calls CleanFileList, which moves user
 * files back to their original names and deletes the rest. Clean runs the same cleanup when the
 * user declines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BranoNia.Resources;

namespace BranoNia
{
    class Sweeper
    {
        /// <summary>
        /// Stores original paths while the files themselves live under GUID-prefixed names, so
        /// every later access goes through GetUniqueFilename.
        /// </summary>
        public class FileList : List<string>
        {
            /// <summary>
            /// One GUID per list, so every file in it gets the same prefix.
            /// </summary>
            private Guid m_guid = Guid.NewGuid();
            public Guid GUID { get { return m_guid; } }

            /// <summary>
            /// For "C:\d\a.dmp" this returns "C:\d\&lt;guid&gt;a.dmp"; a bare "a.dmp" becomes
            /// ".\&lt;guid&gt;a.dmp".
            /// </summary>
            public string GetUniqueFilename(string aFilename)
            {
                string aDirectory = Path.GetDirectoryName(aFilename);
                if (string.IsNullOrEmpty(aDirectory))
                {
                    aDirectory = ".";
                }
                return aDirectory + "\\" +  m_guid.ToString() + Path.GetFileName(aFilename);
            }

            /// <summary>
            /// `new` hides List.Add, so only calls made through a FileList reference move the file;
            /// the original path is stored before the move, so it stays in the list even if
            /// File.Move throws.
            /// </summary>
            public new void Add(string item)
            {
                base.Add(item);
                File.Move(item, GetUniqueFilename(item));
            }

            public new void AddRange(IEnumerable<string> collection)
            {
                foreach (string item in collection)
                {
                    Add(item);
                }
            }
        };

        /// <summary>
        /// userFiles is a subset of files that CleanFileList moves back instead of deleting.
        /// </summary>
        public class Info
        {
            public string     category = null;
            public List<string>    warnings = new List<string>();
            public FileList    files    = new FileList();
            public List<string>    comments = new List<string>();
            public List<string>    userFiles = new List<string>();

        };

        private Sweeper.Info m_infoBlock;
        /// <summary>
        /// Stays empty until Sweep has compressed the files.
        /// </summary>
        private string m_zipFilename = "";

        /// <summary>
        /// Launcher error text between these markers is parsed as a crash XML; both markers are
        /// lowercase because BuildXML matches them against lowercased text.
        /// </summary>
        static private string kXMLStart = "priravio_cr_start";
        static private string kXMLStop = "priravio_cr_end";

        public string ReportFileName { get { return m_zipFilename; } }

        #region Public Methods
        public Sweeper( Sweeper.Info anInfoBlock )
        {
            m_infoBlock = anInfoBlock;
        }

        /// <summary>
        /// Returns false if the manifest cannot be written, and otherwise reports whether both the
        /// compression and the cleanup succeeded.
        /// </summary>
        public bool Sweep(CommandLine aCommandLine, Launcher aLauncher)
        {
            // build file list and write to manifest
            Program.UpdateCurrent(1, 4);
            Program.Report(SR.BuildFileList);
            Program.UpdateCurrent(-1, -1);

            // The launcher is null when no target run was recorded, and then no error text is
            // merged.
            if (aLauncher != null)
            {
                UpdateLauncherErrors(m_infoBlock, aCommandLine, aLauncher);
                InsertUserFiles(BuildXML(aLauncher.Errors), ref m_infoBlock);
            }

            Program.UpdateCurrent(-1, -1);

            // The manifest is written into the dump folder and then joins the file list, so it is
            // also packed into the archive.
            string aManifestFile = aCommandLine.DumpFolder + "\\manifest.xml";

            // build manifest
            Program.Report(SR.BuildingManifest);
            Manifest aManifester = new Manifest();

            if (aManifester.Create(aManifestFile, aCommandLine.TargetApplication, m_infoBlock) == false)
            {
                return false;
            }
            Program.UpdateCurrent(-1, -1);
                    
            // compress files
            m_zipFilename = Compressor.CompressFileList(m_infoBlock, 
                                                        aCommandLine.DumpFolder + "\\" + aCommandLine.ReportPrefix);

            // Because && short-circuits, an empty archive name skips CleanFileList and leaves the
            // files under their GUID names.
            return m_zipFilename.Length > 0 && CleanFileList(m_infoBlock);
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Runs only when the launcher collected no errors; it then appends the custom manifest
        /// text between the markers so that BuildXML can recover it.
        /// </summary>
        private void UpdateLauncherErrors(Sweeper.Info aInfoBlock, CommandLine aCommandLine, Launcher aLauncher)
        {
            if (aLauncher.Errors.Length > 0)
            {
                return;
            }

            foreach (string f in aInfoBlock.files)
            {
                if (f == aCommandLine.CrashManifest)
                {
                    // With DumpFolder "D:\dumps" and a manifest name "crash.xml", this builds
                    // "D:\dumps\.\<guid>crash.xml".
                    string anUniqueFile = aCommandLine.DumpFolder + "\\" + aInfoBlock.files.GetUniqueFilename(f);
                    if (!File.Exists(anUniqueFile))
                    {
                        return;
                    }

                    aLauncher.AddError(kXMLStart);
                    aLauncher.AddError(File.ReadAllText(anUniqueFile));
                    aLauncher.AddError(kXMLStop);
                    return;
                }
            }
        }

        /// <summary>
        /// Discards the result of CleanFileList; failures are still reported through
        /// Program.Report.
        /// </summary>
        public void Clean()
        {
            CleanFileList(m_infoBlock);
        }

        /// <summary>
        /// "*.dmp|*.log" yields the two search patterns "*.dmp" and "*.log".
        /// </summary>
        static private string[] GetFileTypes(CommandLine aCommandLine)
        {
            return aCommandLine.FileTypes.Split('|');
        }

        /// <summary>
        /// Builds a new Info; without a custom manifest it succeeds when any pattern matched, and
        /// with one it succeeds when the manifest lists at least one existing file.
        /// </summary>
        static public bool BuildFileList(CommandLine aCommandLine, out Sweeper.Info aInfoBlock)
        {
            aInfoBlock = new Sweeper.Info();

            try
            {
                if (string.IsNullOrEmpty(aCommandLine.CrashManifest))
                {
                    string[] aTypesOfSweepsFile = GetFileTypes(aCommandLine);

                    foreach (string s in aTypesOfSweepsFile)
                    {
                        // Only the top level of the dump folder is searched.
                        string[] aFileList = Directory.GetFiles(aCommandLine.DumpFolder, s, SearchOption.TopDirectoryOnly);

                        if (aFileList != null && aFileList.Length > 0)
                        {
                            // AddRange moves each match to its GUID-prefixed name straight away.
                            aInfoBlock.files.AddRange(aFileList);
                        }
                    }

                    return aInfoBlock.files.Count > 0;
                }
                else
                { // custom manifest
                    string aManifest = aCommandLine.DumpFolder + "\\" + aCommandLine.CrashManifest;

                    if (!File.Exists(aManifest))
                    {
                        return false;
                    }

                    string aManifestContents = File.ReadAllText(aManifest);

                    // An empty manifest file is rejected before parsing.
                    if (aManifestContents.Length > 0 && InsertUserFiles(aManifestContents, ref aInfoBlock))
                    {
                        aInfoBlock.files.Add(aManifest);    // Because, we delete moved files at the end ...
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception gives false, but files already moved keep their GUID names.
                Program.Report(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Keeps going after a failing file and returns false if any file failed; a null block
        /// returns false.
        /// </summary>
        static public bool CleanFileList(Sweeper.Info anInfoBlock)
        {
            if (anInfoBlock == null)
            {
                return false;
            }

            bool aBool = true;
            foreach (string aFile in anInfoBlock.files)
            {
                try
                {
                    string aUniqueName = anInfoBlock.files.GetUniqueFilename(aFile);
                    if (anInfoBlock.userFiles.Contains(aFile))
                    {
                        // User files are restored to their original names instead of being
                        // deleted.
                        File.Move(aUniqueName, aFile);
                    }
                    else
                    {
                        File.Delete(aUniqueName);
                    }
                }
                catch (SystemException e)
                {
                    Program.Report(e.ToString());
                    aBool = false;
                }
            }

            return aBool;
        }
        /// <summary>
        /// Joins the strings with no separator and lowercases everything, so the XML returned,
        /// including file paths, is lowercase; "x priravio_cr_start&lt;crash/&gt;priravio_cr_end"
        /// yields "&lt;crash/&gt;".
        /// </summary>
        private string BuildXML(string[] aStringList)
        {
            System.Text.StringBuilder aBuilder = new StringBuilder(4096);
            foreach (string s in aStringList)
            {
                aBuilder.Append(s);
            }

            string aString = aBuilder.ToString().ToLower();
            int aStart = aString.IndexOf(kXMLStart);
            int aStop = aString.IndexOf(kXMLStop);

            // If either marker is missing, an empty string is returned, which InsertUserFiles
            // rejects.
            if (aStart < 0 || aStop <= 0)
            {
                return string.Empty;
            }

            aStart += kXMLStart.Length;
            return aString.Substring(aStart, aStop - aStart);
        }

        /// <summary>
        /// Adds existing listed files to the info block, records missing ones as warnings, and
        /// copies the comments and category; it returns true when the file list is non-empty
        /// afterwards.
        /// </summary>
        static private bool InsertUserFiles(string anXMLString, ref Sweeper.Info aInfo)
        {
            if (anXMLString == string.Empty)
            {
                return false;
            }

            try
            {
                System.Xml.XmlDocument aDocument = new System.Xml.XmlDocument();
                // A null resolver stops LoadXml from fetching external DTDs or entities.
                aDocument.XmlResolver = null;
                aDocument.LoadXml(anXMLString);
                // The root element must be "crash"; otherwise aNode is null and the
                // NullReferenceException below is caught as a SystemException, giving false.
                System.Xml.XmlNode aNode = aDocument.DocumentElement.SelectSingleNode("self::crash");

                System.Xml.XmlNodeList aFileSelection = aNode.SelectNodes("descendant::file");
                foreach (System.Xml.XmlNode aFileNode in aFileSelection)
                {
                    if (File.Exists(aFileNode.InnerText))
                    {
                        aInfo.files.Add(aFileNode.InnerText);
                        // Files ending in ".dmp" or ".xml" are deleted after sending, while any
                        // other file is a user file that gets restored; EndsWith is case-sensitive
                        // here, so ".DMP" counts as a user file.
                        if (!aFileNode.InnerText.EndsWith(".dmp") && !aFileNode.InnerText.EndsWith(".xml"))
                        {
                            aInfo.userFiles.Add(aFileNode.InnerText);
                        }
                    }
                    else
                    {
                        aInfo.warnings.Add("file not found(" + aFileNode.InnerText + ")");
                    }
                }

                System.Xml.XmlNodeList aCommentSelection = aNode.SelectNodes("descendant::comment");
                foreach (System.Xml.XmlNode aCommentNode in aCommentSelection)
                {
                    aInfo.comments.Add(aCommentNode.InnerText);
                }

                // Only the first category descendant is used, and any category already set stays
                // unless one is found.
                System.Xml.XmlNode aCategoryNode = aNode.SelectSingleNode("descendant::category");
                if (aCategoryNode != null)
                {
                    aInfo.category = aCategoryNode.InnerText;
                }

                return aInfo.files.Count > 0;
            }
            catch (System.Xml.XmlException e)
            {
                Program.Report(e.ToString());
                return false;
            }
            catch (SystemException e)
            {
                Program.Report(e.ToString());
                return false;
            }
        }
        #endregion
    }
}
