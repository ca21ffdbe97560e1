using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// The XmlRoot name must match the root element of the stored settings exactly, or the defaults
    /// are returned.
    /// </summary>
    [Serializable]
    [XmlRoot("XmlOptelecomExtensionConfiguration")]
    public sealed class XmlOptelecomExtensionConfiguration : XmlVideoUnitExtensionConfiguration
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
        /// These defaults apply to any element the XML lacks; UseHttps stays false.
        /// </summary>
        public XmlOptelecomExtensionConfiguration()
        {
            TransactionTimeout = 15;
            UnicastPeriod = 1;
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlOptelecomExtensionConfiguration));
        }

        /// <summary>
        /// Deserializes the specified S XML.
        /// </summary>
        /// <param name="sXml">The S XML.</param>
        public static XmlOptelecomExtensionConfiguration Deserialize(string sXml)
        {
            // Empty or malformed XML returns a default instance rather than null.
            if (!string.IsNullOrEmpty(sXml))
            {
                var serializer = new XmlSerializer(typeof(XmlOptelecomExtensionConfiguration));
                try
                {
                    using (var textReader = new StringReader(sXml))
                    {
                        return serializer.Deserialize(textReader) as XmlOptelecomExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlOptelecomExtensionConfiguration();
        }
    }
}
