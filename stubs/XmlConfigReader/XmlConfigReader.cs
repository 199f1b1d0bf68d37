// Stand-in for the XmlConfigReader of the maker's outside utility library: only the members that
// src/ calls, reading the appSettings of a .NET config file with System.Xml.Linq.
using System.Linq;
using System.Xml.Linq;

namespace Evlelix.Utilities.Classes
{
    /// <summary>
    ///     Reads the values of the appSettings entries of a config file.
    /// </summary>
    public class XmlConfigReader
    {
        private readonly XDocument _configDocument;

        /// <summary>
        ///     Loads the given config file; a missing file throws.
        /// </summary>
        /// <param name="configFilePath">The path of the config file.</param>
        public XmlConfigReader(string configFilePath)
        {
            _configDocument = XDocument.Load(configFilePath);
        }

        /// <summary>
        ///     Returns the value of the configuration/appSettings/add entry with the given key.
        /// </summary>
        /// <param name="key">The key of the entry.</param>
        /// <returns>The value of the entry, or null where there is none.</returns>
        public string GetValueFromKey(string key)
        {
            return _configDocument.Root?.Element("appSettings")?.Elements("add")
                .FirstOrDefault(entry => (string)entry.Attribute("key") == key)
                ?.Attribute("value")?.Value;
        }
    }
}
