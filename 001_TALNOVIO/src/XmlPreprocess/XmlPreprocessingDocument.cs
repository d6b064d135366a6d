using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mime;
using System.Xml;
using TALNOVIO.Utilities;

namespace XmlPreprocess
{
    /// <summary>
    /// Used to encapsulate an XmlDocument that has been preprocessed by the
    /// XmlPreProcessor.  This preprocessor allows macros and defines to be
    /// used in an xmldocument.
    /// </summary>
    public class XmlPreprocessingDocument : XmlPlainDocument
    {
        /// <summary>
        /// Construct an XmlPreprocessDocument from an input file.
        /// </summary>
        /// <param name="filename">The input file.</param>
        /// <exception cref="System.ArgumentNullException">filename is null</exception>
        /// <exception cref="FileNotFoundException">file does not exist</exception>
        /// <exception cref="XmlException">there is an error contained in the xml file</exception>
        public XmlPreprocessingDocument(string filename)
            : this(filename, null)
        { }

        /// <summary>
        /// Construct an XmlPreprocessDocument from an input file using an
        /// arbitrary list of properties files.
        /// </summary>
        /// <param name="filename">The input file</param>
        /// <param name="propertiesFiles">The list of correctly sequenced properties files</param>
        /// <exception cref="System.ArgumentNullException">filename is null</exception>
        /// <exception cref="FileNotFoundException">file does not exist</exception>
        /// <exception cref="XmlException">there is an error contained in the xml file</exception>
        /// <exception cref="System.ArgumentException">a properties file was not specified</exception>
        public XmlPreprocessingDocument(string filename, IList<string> propertiesFiles)
            : this(filename, propertiesFiles, null)
        { }

        /// <summary>
        /// Construct an XmlPreprocessDocument from an input file using an
        /// arbitrary list of properties files.
        /// </summary>
        /// <param name="filename">The input file</param>
        /// <param name="propertiesFiles">The list of correctly sequenced properties files</param>
        /// <param name="otherProperties">The properties bag which is already filled.</param>
        /// <exception cref="System.ArgumentNullException">filename is null</exception>
        /// <exception cref="FileNotFoundException">file does not exist</exception>
        /// <exception cref="XmlException">there is an error contained in the xml file</exception>
        /// <exception cref="System.ArgumentException">a properties file was not specified</exception>
        public XmlPreprocessingDocument(string filename, IList<string> propertiesFiles, PropertyBag otherProperties)
            : this(filename, propertiesFiles, otherProperties, false)
        { }

        /// <summary>
        /// Construct an XmlPreprocessDocument from an input file using an
        /// arbitrary list of properties files.
        /// </summary>
        /// <param name="filename">The input file</param>
        /// <param name="propertiesFiles">The list of correctly sequenced properties files</param>
        /// <param name="otherProperties">The properties bag which is already filled.</param>
        /// <param name="keepPreprocessedFile">the temporary file is kept</param>
        /// <exception cref="System.ArgumentNullException">filename is null</exception>
        /// <exception cref="FileNotFoundException">file does not exist</exception>
        /// <exception cref="XmlException">there is an error contained in the xml file</exception>
        /// <exception cref="System.ArgumentException">a properties file was not specified</exception>
        public XmlPreprocessingDocument(string filename, IList<string> propertiesFiles, PropertyBag otherProperties, bool keepPreprocessedFile)
        {
            // Set first so the error message in the catch block can name the input file.
            m_filename = filename;

            Stream tmp_stream = null;
            TemporaryFile temporaryFile = null;

            try
            {
                // Only when the expanded copy is to be kept does the output go to a file beside
                // the input, for example "app.config" gives "app.config.preproc.xml"; otherwise it
                // stays in memory.
                if (keepPreprocessedFile)
                {
                    temporaryFile = new TemporaryFile(m_filename + PreProcessedExtension, true);
                    temporaryFile.Keep = true;
                    tmp_stream = new FileStream(temporaryFile.Name, FileMode.Create);
                }
                else
                {
                    tmp_stream = new MemoryStream();
                }

                XmlPreprocessor.Preprocess(filename, tmp_stream, propertiesFiles, otherProperties, true);
                // Preprocess leaves the stream positioned at its end, so it is rewound before Load
                // reads it.
                tmp_stream.Position = 0;

                //Load the preprocessed document with the .NET supplied XmlDocument reader.
                Load(tmp_stream);
            }
            catch (Exception e)
            {
                // Any failure, including XML parse errors, is wrapped in a plain Exception that
                // names the file, so callers see the message but must inspect InnerException for
                // the original type.
                throw new Exception(string.Format("An error occurred while trying to process {0}: {1}", m_filename, e.Message), e);
            }
            finally
            {
                if (tmp_stream != null)
                {
                    // The stream is closed before the temporary file is disposed so the kept file
                    // is fully written and not locked.
                    tmp_stream.Dispose();
                }

                if (temporaryFile != null)
                {
                    temporaryFile.Dispose();
                }
            }
        }

        public XmlPreprocessingDocument(Stream inputStream)
            : this(inputStream, null)
        { }


        public XmlPreprocessingDocument(Stream inputStream, IList<string> propertiesFiles)
            : this(inputStream, propertiesFiles, null)
        { }


        public XmlPreprocessingDocument(Stream inputStream, IList<string> propertiesFiles, PropertyBag otherProperties)
            : this(inputStream, propertiesFiles, otherProperties, false)
        { }



        /// <summary>
        /// The input stream is first copied to a temporary file because Preprocess works from a
        /// file name; that temporary name then stands in as the document file name.
        /// </summary>
        public XmlPreprocessingDocument(Stream inputStream, IList<string> propertiesFiles, PropertyBag otherProperties, bool keepPreprocessedFile)
        {
            using (TemporaryFile temporaryFile = new TemporaryFile(true))
            {

                m_filename = temporaryFile.Name;

                // Disposing this reader also closes the caller's input stream, so the stream
                // cannot be reused after construction.
                using (StreamReader sr = new StreamReader(inputStream))
                {
                    using (Stream outFile = System.IO.File.OpenWrite(temporaryFile.Name))
                    {
                        StreamUtilities.CopyStream(inputStream, outFile);
                    }
                }


                // The expanded output is written next to the copied input and is deleted on
                // dispose unless keepPreprocessedFile is set.
                using (TemporaryFile filter = new TemporaryFile(temporaryFile.Name + PreProcessedExtension, true))
                {
                    filter.Keep = keepPreprocessedFile;
                    FileStream tmp_stream = new FileStream(filter.Name, FileMode.Create);
                    try
                    {
                        XmlPreprocessor.Preprocess(temporaryFile.Name, tmp_stream, propertiesFiles, otherProperties, true);
                        // Rewind after writing so Load starts at the beginning of the expanded
                        // document.
                        tmp_stream.Position = 0;

                        //Load the preprocessed document with the .NET supplied XmlDocument reader.
                        Load(tmp_stream);
                    }
                    catch (Exception e)
                    {
                        // On failure the copied input is kept on disk so the source that caused
                        // the error can still be inspected.
                        temporaryFile.Keep = true;
                        throw new Exception(string.Format("An error occurred while trying to process {0}: {1}", m_filename, e.Message), e);
                    }
                    finally
                    {
                        // Closed before the enclosing TemporaryFile is disposed, so the file is no
                        // longer open when it is deleted or kept.
                        tmp_stream.Close();
                    }
                }
                
            }
        }

        // Constant Data
        public const string PreProcessedExtension = ".preproc.xml";
    }

}
