using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// The root element of stored settings must equal this XmlRoot name, or the defaults are used.
    /// </summary>
    [Serializable]
    [XmlRoot("XmlLantedorExtensionConfiguration")]
    public sealed class XmlLantedorExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        /// <summary>
        /// The transaction timeout
        /// </summary>
        [XmlElement("TransactionTimeout")]
        public int TransactionTimeout { get; set; }

        /// <summary>
        /// The Default password for the unit
        /// </summary>
        [XmlElement("DefaultPassword")]
        public string DefaultPassword { get; set; }

        /// <summary>
        /// The Default username for the unit
        /// </summary>
        [XmlElement("DefaultUsername")]
        public string DefaultUsername { get; set; }

        /// <summary>
        /// The unicast period
        /// </summary>
        [XmlElement("UnicastPeriod")]
        public int UnicastPeriod { get; set; }

        /// <summary>
        /// Whether or not the https protocol is used
        /// </summary>
        [XmlElement("UseHttps")]
        public bool UseHttps { get; set; }

        /// <summary>
        /// These defaults apply to elements missing from the XML; the credentials stay null and
        /// UseHttps stays false.
        /// </summary>
        public XmlLantedorExtensionConfiguration()
        {
            TransactionTimeout = 15;
            UnicastPeriod = 1;
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlLantedorExtensionConfiguration));
        }

        /// <summary>
        /// Deserializes the specified S XML.
        /// </summary>
        /// <param name="sXml">The S XML.</param>
        public static XmlLantedorExtensionConfiguration Deserialize(string sXml)
        {
            // Null, empty or malformed XML returns the defaults, never null.
            if (!string.IsNullOrEmpty(sXml))
            {
                var serializer = new XmlSerializer(typeof(XmlLantedorExtensionConfiguration));
                try
                {
                    using (var textReader = new StringReader(sXml))
                    {
                        return serializer.Deserialize(textReader) as XmlLantedorExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlLantedorExtensionConfiguration();
        }
    }
}
