/*
 * Loads an object of the type argument from an XML file or stream. The input is first run through
 * XmlPreprocess with optional property files and an extra property bag, writing the result into a
 * memory buffer. That buffer is then deserialized with a serializer obtained from the generated
 * XmlSerializerContract. The shorter constructors pass null for the missing properties and false
 * for keepPreprocessedFile, and derived classes read the result through LoadedObject.
 */
#region Imports

using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xml.Serialization.GeneratedAssembly;

using TALNOVIO.Patcher;

#endregion

namespace TALNOVIO.Patcher
{
    public class SelfLoadingXmlObject<TObjectToLoad>
    {
        private TObjectToLoad m_loadedObject;
        protected TObjectToLoad LoadedObject
        {
            get { return m_loadedObject; }
            set { m_loadedObject = value; }
        }

        public SelfLoadingXmlObject(string filename) :
            this(filename, (IList<string>)null) { }

        public SelfLoadingXmlObject(string filename, IList<string> propertiesFiles) :
            this(filename, propertiesFiles, null) { }

        public SelfLoadingXmlObject(string filename, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties) :
            this(filename, propertiesFiles, otherProperties, false) { }

        public SelfLoadingXmlObject(string filename, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties, bool keepPreprocessedFile)
        {
            // The serializer comes from a generated contract rather than from new
            // XmlSerializer(type), so the type argument must be one that this contract knows.
            XmlSerializerContract serializerContract = new XmlSerializerContract();
            using (MemoryStream tempMemoryStream = new MemoryStream())
            {
                XmlPreprocess.XmlPreprocessor.Preprocess(filename, tempMemoryStream, propertiesFiles, otherProperties);
                // Writing leaves the buffer positioned after its last byte, so without this rewind
                // Deserialize would start at the end and find no root element.
                tempMemoryStream.Position = 0;

                // Any preprocessing or deserialization failure propagates out of the constructor,
                // so no object exists unless the load succeeds.
                XmlSerializer xmlSerializer = serializerContract.GetSerializer(typeof(TObjectToLoad));
                m_loadedObject = (TObjectToLoad)xmlSerializer.Deserialize(tempMemoryStream);
            }
        }

        public SelfLoadingXmlObject(Stream inputStream) :
            this(inputStream, (IList<string>)null) { }

        public SelfLoadingXmlObject(Stream inputStream, IList<string> propertiesFiles) :
            this(inputStream, propertiesFiles, null) { }

        public SelfLoadingXmlObject(Stream inputStream, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties) :
            this(inputStream, propertiesFiles, otherProperties, false) { }

        public SelfLoadingXmlObject(Stream inputStream, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties, bool keepPreprocessedFile)
        {
            // Same steps as the file-based constructor, except that the caller's stream is read as
            // the source.
            XmlSerializerContract serializerContract = new XmlSerializerContract();
            using (MemoryStream tempMemoryStream = new MemoryStream())
            {
                XmlPreprocess.XmlPreprocessor.Preprocess(inputStream, tempMemoryStream, propertiesFiles, otherProperties);
                tempMemoryStream.Position = 0;

                XmlSerializer xmlSerializer = serializerContract.GetSerializer(typeof(TObjectToLoad));
                m_loadedObject = (TObjectToLoad)xmlSerializer.Deserialize(tempMemoryStream);
            }
        }
    }
}
