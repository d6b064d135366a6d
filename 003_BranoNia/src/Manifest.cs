/*
 * Builds an XML crash manifest and saves it to disk. Create makes a "manifest" root, lets
 * InsertBasic add the category, the comments, the program's size, versions, CRC and creation time,
 * and a network listing, then adds one "file" element per collected file. When
 * MachineProfile.Build succeeds, a copy of its profile document is added as well. Each file is
 * read under the GUID-prefixed name that Sweeper.FileList moved it to, while the element text
 * keeps the plain name. Errors go to Program.Report, and the results of InsertBasic and InsertFile
 * are not checked, so a missing program or file only drops its element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Text;

namespace BranoNia
{
    class Manifest
    {
        #region Public Methods

        /// <summary>
        /// Returns false only when writing the document fails; the XML tree is always built in
        /// memory first.
        /// </summary>
        public bool Create(string aFilename, string aProgram, Sweeper.Info anInfoBlock)
        {
            XmlDocument aDoc = new XmlDocument();
            
            // root
            XmlElement anElement = aDoc.CreateElement("manifest");
            anElement.SetAttribute("version", "0.0");
            aDoc.AppendChild(anElement);

            // The boolean result is not used, so the manifest is still written when the program
            // file is missing.
            InsertBasic(anInfoBlock.comments, anInfoBlock.category, aProgram, anElement, aDoc);

            foreach (string f in anInfoBlock.files)
            {
                // One "file" element per entry already in the info block; entries whose moved copy
                // no longer exists are skipped inside InsertFile.
                InsertFile(f, anElement, aDoc, anInfoBlock);
            }

            MachineProfile aMachine = new MachineProfile();
            XmlDocument aProfileDoc;
            // Build returning false simply leaves the machine profile out.
            if (aMachine.Build(out aProfileDoc))
            {
                // ImportNode with deep=true copies the profile tree into this document, which
                // AppendChild requires because the node belongs to another XmlDocument.
                XmlNode aNode = aDoc.ImportNode((XmlNode)aProfileDoc.DocumentElement, true);
                anElement.AppendChild(aNode);
            }

            try
            {
                // A null encoding makes XmlTextWriter write UTF-8 without declaring an encoding
                // attribute.
                XmlTextWriter aWriter = new XmlTextWriter(aFilename, null);
                aWriter.Formatting = Formatting.Indented;

                aDoc.Save(aWriter);
                aWriter.Flush();
                aWriter.Close();
                // FileList.Add also moves the saved manifest to its GUID-prefixed name, so it is
                // compressed and cleaned up with the other collected files.
                anInfoBlock.files.Add(aFilename);
            }
            catch(SystemException e)
            {
                Program.Report( e.ToString() );
                return false;
            }

            return true;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Returns false as soon as the program or network step throws; the elements already
        /// appended stay in the document.
        /// </summary>
        private bool InsertBasic( List<string> aComments, string aCategory, string aProgram, XmlElement aParent, 
                                       XmlDocument aDoc)
        {
            // Defaults to the path given by the caller, but a "program=" comment overrides it.
            string aStringProgramFile = aProgram;

            
            // category 
            if (aCategory != null && aCategory.Length > 0)
            {
                XmlElement aCategoryElement = aDoc.CreateElement("category");
                aCategoryElement.InnerText = aCategory;
                aParent.AppendChild(aCategoryElement);
            }

            // comments
            XmlElement aMessageElements = aDoc.CreateElement("comments");
            foreach (string s in aComments)
            {
                XmlElement aMessage = aDoc.CreateElement("comment");
                aMessage.InnerText = s;
                aMessageElements.AppendChild(aMessage);
                // For a comment "program=C:\game\run.exe", Substring(8) drops the 8-character
                // prefix and yields "C:\game\run.exe"; if several such comments exist, the last
                // one wins.
                if (aMessage.InnerText.StartsWith("program="))
                {
                    aStringProgramFile = aMessage.InnerText.Substring(8);
                }
            }
            // The "comments" element is appended even when there are no comments.
            aParent.AppendChild(aMessageElements);

            // program
            try
            {
                FileInfo aProgramFile = new FileInfo(aStringProgramFile);
                // Returning here also skips the "user" network section below.
                if (!aProgramFile.Exists)
                {
                    return false;
                }
                FileVersionInfo aVersions  = FileVersionInfo.GetVersionInfo(aProgramFile.FullName);

                XmlElement aProgramElement = aDoc.CreateElement("program");
                aProgramElement.InnerText = aProgramFile.Name;
                aProgramElement.SetAttribute("size", aProgramFile.Length.ToString());
                aProgramElement.SetAttribute("file_version", aVersions.FileVersion.ToString());
                aProgramElement.SetAttribute("product_version", aVersions.ProductVersion.ToString());
                aProgramElement.SetAttribute("crc", GetFileCRC(aProgramFile.FullName));
                // ToBinary packs the DateTime ticks and Kind into one 64-bit value, stored as a
                // decimal string.
                aProgramElement.SetAttribute("date", aProgramFile.CreationTime.ToBinary().ToString());
                aParent.AppendChild(aProgramElement);
            }
            catch (SystemException e)
            {
                Program.Report( e.ToString() );
                return false;
            }

            // network information
            try
            {
                // Network data is nested as user/network/computer plus one "card" element per
                // interface.
                XmlElement aCardElements = aDoc.CreateElement("user");
                AddNetworkCards(aCardElements, aDoc);
                aParent.AppendChild(aCardElements);
            }
            catch (SystemException e)
            {
                Program.Report( e.ToString() );
                return false;
            }

            return true;
        }

        /// <summary>
        /// The file on disk is the GUID-prefixed copy made by FileList.Add, so the lookup goes
        /// through GetUniqueFilename.
        /// </summary>
        private bool InsertFile( string aFilename, XmlElement aParent, XmlDocument aDoc, Sweeper.Info anInfoBlock)
        {
            try
            {
                FileInfo aFileInfo = new FileInfo(anInfoBlock.files.GetUniqueFilename(aFilename));
                if (!aFileInfo.Exists)
                {
                    return false;
                }
                XmlElement aFileElement = aDoc.CreateElement("file");
                // The element text is the original file name, without the GUID prefix.
                aFileElement.InnerText = System.IO.Path.GetFileName(aFilename);
                aFileElement.SetAttribute("size", aFileInfo.Length.ToString());
                // FileInfo.Extension includes the dot, for example ".dmp", or is empty when there
                // is none.
                aFileElement.SetAttribute("type", aFileInfo.Extension);
                aFileElement.SetAttribute("crc", GetFileCRC(aFileInfo.FullName));
                aParent.AppendChild(aFileElement);
            }
            catch (SystemException e)
            {
                Program.Report( e.ToString() );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the whole file into memory and returns the CRC-32 as a decimal string; any read
        /// error yields "0".
        /// </summary>
        private string GetFileCRC(string aFilename)
        {
            try
            {
                ICSharpCode.SharpZipLib.Checksum.Crc32 aCRC = new ICSharpCode.SharpZipLib.Checksum.Crc32();
                aCRC.Update(File.ReadAllBytes(aFilename));
                return aCRC.Value.ToString();
            }
            catch (SystemException e)
            {
                Program.Report( e.ToString() );
            }

            return "0";
        }


        /// <summary>
        /// Writes the host name, the interface count, and for every interface its description, type
        /// and hardware address.
        /// </summary>
        private void AddNetworkCards(XmlElement aParent, XmlDocument aDoc)
        {
            XmlElement aCardsElement = aDoc.CreateElement("network");
            aParent.AppendChild(aCardsElement);
            XmlElement anInfoElement = aDoc.CreateElement("computer");
            aCardsElement.AppendChild(anInfoElement);

            IPGlobalProperties    aGlobalInfo    = IPGlobalProperties.GetIPGlobalProperties();
            NetworkInterface[]    aCardsInfo    = NetworkInterface.GetAllNetworkInterfaces();

            // With host "pc1" and domain "corp", the text reads "Interface information for
            // pc1.corp".
            anInfoElement.InnerText = string.Format("Interface information for {0}.{1}", aGlobalInfo.HostName, aGlobalInfo.DomainName);

            // An empty or null interface array still produces the "computer" element, with count
            // "0".
            if (aCardsInfo == null || aCardsInfo.Length < 1)
            {
                anInfoElement.SetAttribute("count", "0");
                return;
            }
                        
            anInfoElement.SetAttribute("count", string.Format("{0}", aCardsInfo.Length));
            foreach (NetworkInterface aCard in aCardsInfo)
            {
                XmlElement aCardElement = aDoc.CreateElement("card");

                StringBuilder aBuilder = new StringBuilder(128);
                PhysicalAddress address = aCard.GetPhysicalAddress();
                byte[] bytes = address.GetAddressBytes();
                // Each byte becomes two uppercase hex digits with no separators, so bytes 00 1A 2B
                // give "001A2B".
                for (int i = 0; i < bytes.Length; i++)
                {
                    aBuilder.AppendFormat("{0}", bytes[i].ToString("X2"));
                }

                IPInterfaceProperties ipProperties = aCard.GetIPProperties();


                aCardElement.SetAttribute("description", aCard.Description.ToString());
                aCardElement.SetAttribute("interface", aCard.NetworkInterfaceType.ToString());
                aCardElement.SetAttribute("physical_address", aBuilder.ToString());

                aCardsElement.AppendChild(aCardElement);
            }

        }

        

        #endregion
    }
}
