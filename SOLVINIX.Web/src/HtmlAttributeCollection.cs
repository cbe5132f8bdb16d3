using System;
using System.Collections.Generic;

namespace SOLVINIX.Web
{
    /// <summary>
    /// The attributes of an HTML tag. Names are compared ignoring case.
    /// </summary>
    public sealed class HtmlAttributeCollection
    {
        private Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Add an attribute
        /// </summary>
        /// <param name="name">The attribute name</param>
        /// <param name="value">The attribute value</param>
        public void Add(string name, string value)
        {
            // A repeated attribute keeps the first value, as browsers do; later ones are ignored.
            if (!attributes.ContainsKey(name))
                attributes.Add(name, value);
        }

        /// <summary>
        /// Get an attribute value by name
        /// </summary>
        /// <param name="name">The attribute name</param>
        /// <returns>The attribute value, or null when the attribute is absent</returns>
        public string this[string name]
        {
            get
            {
                string value;
                return attributes.TryGetValue(name, out value) ? value : null;
            }
        }
    }
}
