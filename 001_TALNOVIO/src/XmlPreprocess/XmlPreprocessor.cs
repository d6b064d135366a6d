using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using XmlPreprocess.MacroResolvers;

namespace XmlPreprocess
{
    /// <summary>
    /// Copies an XML file to a stream, replacing every ${name} macro with the value of the property
    /// of that name. Properties come from the properties files (XML files holding
    /// &lt;property name="..."&gt;value&lt;/property&gt; elements, later files winning) and from the
    /// property bag, whose entries win over the files' by their precedence.
    /// </summary>
    public class XmlPreprocessor
    {
        public enum ResolveErrorHandling
        {
            Ignore,
            Exception,
            SubstErrorString
        };

        private static readonly Regex MacroPattern = new Regex(@"\$\{([^}]+)\}");

        public static void Preprocess(string inputFile, Stream output)
        {
            Preprocess(inputFile, output, null, null);
        }

        public static void Preprocess(string inputFile, Stream output, PropertyBag properties)
        {
            Preprocess(inputFile, output, null, properties);
        }

        public static void Preprocess(string inputFile, Stream output, IList<string> propertiesFiles, PropertyBag otherProperties)
        {
            Preprocess(inputFile, output, propertiesFiles, otherProperties, false);
        }

        /// <summary>
        /// With validate set, a macro no property resolves throws XmlPreprocessException; without it
        /// the macro is replaced by nothing. The output stream is left open at its end.
        /// </summary>
        public static void Preprocess(string inputFile, Stream output, IList<string> propertiesFiles, PropertyBag otherProperties, bool validate)
        {
            using (Stream input = File.OpenRead(inputFile))
            {
                Preprocess(input, output, propertiesFiles, otherProperties, validate);
            }
        }

        public static void Preprocess(Stream input, Stream output, IList<string> propertiesFiles, PropertyBag otherProperties)
        {
            Preprocess(input, output, propertiesFiles, otherProperties, false);
        }

        private static void Preprocess(Stream input, Stream output, IList<string> propertiesFiles, PropertyBag otherProperties, bool validate)
        {
            PropertyBag properties = ReadProperties(propertiesFiles, otherProperties);
            ResolveErrorHandling errorHandling = validate ? ResolveErrorHandling.Exception : ResolveErrorHandling.Ignore;
            BaseMacroResolver resolver = new PropertyMacroResolver();

            // Both streams belong to the caller and stay open. The output keeps the input's
            // encoding and byte order mark, or their absence.
            using (StreamReader reader = new StreamReader(input, new System.Text.UTF8Encoding(false), true, 4096, true))
            {
                string text = MacroPattern.Replace(reader.ReadToEnd(),
                    match => resolver.Resolve(match.Groups[1].Value, properties, errorHandling, out _));
                using (StreamWriter writer = new StreamWriter(output, reader.CurrentEncoding, 4096, true))
                {
                    writer.Write(text);
                }
            }
        }

        private static PropertyBag ReadProperties(IList<string> propertiesFiles, PropertyBag otherProperties)
        {
            PropertyBag properties = new PropertyBag();
            if (otherProperties != null)
            {
                properties.AddRange(otherProperties);
            }
            if (propertiesFiles != null)
            {
                foreach (string propertiesFile in propertiesFiles)
                {
                    if (string.IsNullOrEmpty(propertiesFile))
                    {
                        throw new ArgumentException("A properties file was not specified", "propertiesFiles");
                    }
                    XmlDocument document = new XmlDocument();
                    document.Load(propertiesFile);
                    foreach (XmlElement property in document.GetElementsByTagName("property"))
                    {
                        properties.Add(property.GetAttribute("name"), property.InnerText, PropertyPrecedence.Lowest);
                    }
                }
            }
            return properties;
        }
    }
}
