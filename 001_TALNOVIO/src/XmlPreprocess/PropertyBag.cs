using System;
using System.Collections.Generic;

namespace XmlPreprocess
{
    /// <summary>
    /// Named property values for the preprocessor. A name added again replaces the value unless
    /// the value held has a higher precedence. Names are compared without regard to case.
    /// </summary>
    public class PropertyBag
    {
        private readonly Dictionary<string, KeyValuePair<string, PropertyPrecedence>> m_properties =
            new Dictionary<string, KeyValuePair<string, PropertyPrecedence>>(StringComparer.OrdinalIgnoreCase);

        public void Add(string name, string value, PropertyPrecedence precedence)
        {
            KeyValuePair<string, PropertyPrecedence> held;
            if (m_properties.TryGetValue(name, out held) && held.Value > precedence)
            {
                return;
            }
            m_properties[name] = new KeyValuePair<string, PropertyPrecedence>(value, precedence);
        }

        internal void AddRange(PropertyBag other)
        {
            foreach (KeyValuePair<string, KeyValuePair<string, PropertyPrecedence>> property in other.m_properties)
            {
                Add(property.Key, property.Value.Key, property.Value.Value);
            }
        }

        /// <summary>
        /// The value of the named property, or null when the bag has none.
        /// </summary>
        internal string GetValue(string name)
        {
            KeyValuePair<string, PropertyPrecedence> held;
            return m_properties.TryGetValue(name, out held) ? held.Key : null;
        }
    }
}
