using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace BranoNia
{
    /// <summary>
    /// this class takes a list of files (from sweeper) and compresses the files together 
    /// into a single zip archive for transport
    /// </summary>
    class Compressor
    {
        /// <summary>
        /// Compresses the file list.
        /// </summary>
        /// <param name="aInfoBlock">a info block.</param>
        /// <param name="aFilename">a filename.</param>
        /// <returns></returns>
        public static string CompressFileList(Sweeper.Info aInfoBlock, string aFilename)
        {
            // Progress counters are updated before the try block, so they advance even when
            // packing fails.
            Program.UpdateProcess(-1, -1);
            // The total is the file count plus two, and each added file advances the counter by
            // one step.
            Program.UpdateCurrent(1, aInfoBlock.files.Count + 2);

            Program.Report(BranoNia.Resources.SR.PackingFiles);

            try
            {
                // setup the filename and compression method
                string ZipFileName = aFilename + "_" + aInfoBlock.files.GUID.ToString() + ".zip";
                // Every entry uses Deflate, whatever its file type.
                CompressionMethod CompressionMethod = CompressionMethod.Deflated;

                // create the zip file and make some general initialization of it.
                ZipFile ZipOutputFile = ZipFile.Create(ZipFileName);
                // Entries added after BeginUpdate are only written when CommitUpdate runs, so an
                // exception before that point leaves no finished archive.
                ZipOutputFile.BeginUpdate();
                ZipOutputFile.SetComment("PriraVio crash report");
                // Entry names go through the stripper, so stored names drop their directory and
                // the file list's GUID prefix.
                ZipOutputFile.NameTransform = new CompressorFilenameStripper(aInfoBlock.files);

                // cycle through the text files
                foreach (string theFilename in aInfoBlock.files)
                {
                    // GetUniqueFilename supplies the on-disk path for each listed file.
                    ZipOutputFile.Add(aInfoBlock.files.GetUniqueFilename(theFilename), CompressionMethod, true);
                    Program.UpdateCurrent(-1, -1);
                }

                // commit the update (writes the zip archive)
                ZipOutputFile.CommitUpdate();
                ZipOutputFile.Close();
                // return the full path to the zip file
                FileInfo theZipFileInfo = new System.IO.FileInfo(ZipOutputFile.Name);
                // On success the full path of the archive is returned; any SystemException
                // produces an empty string instead, so callers must check for that.
                return theZipFileInfo.FullName;
            }
            catch (System.SystemException e)
            {
                Program.Report(e.ToString());
                return "";
            }
        }

        /// <summary>
        /// This transform flattens paths and removes the GUID prefix from names. For example,
        /// C:\tmp\&lt;guid&gt;app.log is stored as app.log.
        /// </summary>
        class CompressorFilenameStripper : ICSharpCode.SharpZipLib.Core.INameTransform
        {
            private string m_FileGUID = "";

            public CompressorFilenameStripper(Sweeper.FileList aFileList)
            {
                m_FileGUID = aFileList.GUID.ToString();
            }
            #region INameTransform Members

            string ICSharpCode.SharpZipLib.Core.INameTransform.TransformDirectory(string name)
            {
                // Directory names are left unchanged; only file names are rewritten.
                return name;
            }

            string ICSharpCode.SharpZipLib.Core.INameTransform.TransformFile(string name)
            {
                name = System.IO.Path.GetFileName(name);
                // Only a leading GUID is removed; a GUID that appears later in the name is kept.
                if (name.StartsWith(this.m_FileGUID))
                {
                    name = name.Substring(this.m_FileGUID.Length);
                }
                return name;
            }

            #endregion
        }
    }
}
