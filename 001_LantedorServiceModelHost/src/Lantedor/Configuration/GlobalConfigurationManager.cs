using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Lantedor.Configuration
{
    /// <summary>
    /// Reads configuration sections from the XML settings files beside the program
    /// (<c>&lt;name&gt;.config</c>, one child element per section, named after the section's type).
    /// </summary>
    public static class GlobalConfigurationManager
    {
        /// <summary>
        /// Returns the section of type T from the named settings file, or its defaults when the file
        /// or the section is absent.
        /// </summary>
        public static T GetConfigurationSection<T>(string configurationFilename) where T : new()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configurationFilename + ".config");
            if (!File.Exists(path))
            {
                return new T();
            }

            XElement section = XDocument.Load(path).Root.Element(typeof(T).Name);
            if (section == null)
            {
                return new T();
            }

            var serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(typeof(T).Name));
            using (var reader = section.CreateReader())
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
