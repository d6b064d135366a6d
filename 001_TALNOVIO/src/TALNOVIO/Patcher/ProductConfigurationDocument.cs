using System;
using System.IO;
using System.Xml.Serialization;
using XmlPreprocess;
using TALNOVIO.Patcher.Data.Client;
using System.Collections.Generic;

namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Holds the ProductConfiguration produced by filling in property values in the XML and then
    /// deserializing it. Every constructor ends in one of the two four-argument overloads.
    /// </summary>
    public class ProductConfigurationDocument
    {
        /// <summary>
        /// Gets the configuration node for a single sub-product by name..
        /// </summary>
        /// <param name="subProductName">Name of the sub product to look for.</param>
        public SubProductType GetSubProductConfiguration(string subProductName)
        {
            // Throws if the configuration has no SubProduct collection, because the loop runs on
            // it without a null check.
            foreach (var config in this.m_productConfiguration.SubProduct)
            {
                // Matching is ordinal and ignores case, so "Game" and "GAME" find the same entry.
                // If several entries share a name, the first one in document order is returned.
                if (config.Name.ToString().Equals(subProductName, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return config;
                }
            }

            // A missing sub-product gives null rather than an exception, so callers must check the
            // result.
            return null;
        }


        #region Accessors

        /// <summary>
        /// Gets the product configuration node.
        /// </summary>
        /// <value>The product configuration.</value>
        public ProductConfiguration ProductConfigurationNode
        {
            get { return this.m_productConfiguration; }
        }

        #endregion


        #region Load Document


        #region Load Document From Filename

        /// <summary>
        /// Initializes a new instance of the <see cref="TALNOVIO.Patcher.ProductConfigurationDocument"/> class.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public ProductConfigurationDocument(string filename)
            : this(filename, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TALNOVIO.Patcher.ProductConfigurationDocument"/> class.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="propertiesFiles">The properties files.</param>
        public ProductConfigurationDocument(string filename, IList<string> propertiesFiles)
            : this(filename, propertiesFiles, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TALNOVIO.Patcher.ProductConfigurationDocument"/> class.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="propertiesFiles">The properties files.</param>
        /// <param name="otherProperties">The other properties.</param>
        public ProductConfigurationDocument(string filename, IList<string> propertiesFiles, PropertyBag otherProperties)
            : this(filename, propertiesFiles, otherProperties, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TALNOVIO.Patcher.ProductConfigurationDocument"/> class.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="propertiesFiles">The properties files.</param>
        /// <param name="otherProperties">The other properties.</param>
        /// <param name="keepPreprocessedFile">if set to <c>true</c> [keep preprocessed file].</param>
        public ProductConfigurationDocument(string filename, IList<string> propertiesFiles, PropertyBag otherProperties, bool keepPreprocessedFile)
        {
            XmlSerializer serializer = null;

            // One serializer per load, tied to ProductConfiguration as the root type.
            serializer = new XmlSerializer(typeof(ProductConfiguration));

            using (MemoryStream preprocessedOutput = new MemoryStream())
            {
                // Property substitution happens before deserialization, so placeholders are
                // already replaced by the time the XML is bound to types. The result is held in
                // memory only.
                XmlPreprocess.XmlPreprocessor.Preprocess(filename, preprocessedOutput, propertiesFiles, otherProperties);

                // Preprocess leaves the position at the end of what it wrote. Without rewinding,
                // Deserialize would start at the end and find no root element.
                preprocessedOutput.Position = 0;

                // XmlSerializer throws InvalidOperationException when the preprocessed XML does
                // not match ProductConfiguration, so a bad file fails here and no document object
                // is created.
                this.m_productConfiguration = (ProductConfiguration)serializer.Deserialize(preprocessedOutput);
            }
        }

        #endregion


        #region Load Document From Stream

        /// <summary>
        /// Initializes a new instance of the <see cref="TALNOVIO.Patcher.ProductConfigurationDocument"/> class.
        /// </summary>
        /// <param name="inputStream">The input stream.</param>
        public ProductConfigurationDocument(Stream inputStream)
            : this(inputStream, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TALNOVIO.Patcher.ProductConfigurationDocument"/> class.
        /// </summary>
        /// <param name="inputStream">The input stream.</param>
        /// <param name="propertiesFiles">The properties files.</param>
        public ProductConfigurationDocument(Stream inputStream, IList<string> propertiesFiles)
            : this(inputStream, propertiesFiles, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TALNOVIO.Patcher.ProductConfigurationDocument"/> class.
        /// </summary>
        /// <param name="inputStream">The input stream.</param>
        /// <param name="propertiesFiles">The properties files.</param>
        /// <param name="otherProperties">The other properties.</param>
        public ProductConfigurationDocument(Stream inputStream, IList<string> propertiesFiles, PropertyBag otherProperties)
            : this(inputStream, propertiesFiles, otherProperties, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TALNOVIO.Patcher.ProductConfigurationDocument"/> class.
        /// </summary>
        /// <param name="inputStream">The input stream.</param>
        /// <param name="propertiesFiles">The properties files.</param>
        /// <param name="otherProperties">The other properties.</param>
        /// <param name="keepPreprocessedFile">if set to <c>true</c> [keep preprocessed file].</param>
        public ProductConfigurationDocument(Stream inputStream, IList<string> propertiesFiles, PropertyBag otherProperties, bool keepPreprocessedFile)
        {
            XmlSerializer serializer = null;

            serializer = new XmlSerializer(typeof(ProductConfiguration));

            using (MemoryStream preprocessedOutput = new MemoryStream())
            {
                // Same flow as the filename overload, but the source is a caller-owned stream. It
                // is not disposed here; only the in-memory output is.
                XmlPreprocess.XmlPreprocessor.Preprocess(inputStream, preprocessedOutput, propertiesFiles, otherProperties);

                // Rewind is required for the same reason as in the filename overload.
                preprocessedOutput.Position = 0;

                this.m_productConfiguration = (ProductConfiguration)serializer.Deserialize(preprocessedOutput);
            }
        }

        #endregion


        #endregion


        #region Protected Members

        protected ProductConfiguration m_productConfiguration = null;

        #endregion
    }
}
