using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    [Serializable]
    [XmlRoot("XmlGenericExtensionConfiguration")]
    public sealed class XmlGenericExtensionConfiguration : XmlVideoUnitExtensionConfiguration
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
        /// TransactionTimeout defaults to 15 and UnicastPeriod to 1 when the XML lacks them; the
        /// username and password stay null.
        /// </summary>
        public XmlGenericExtensionConfiguration()
        {
            TransactionTimeout = 15;
            UnicastPeriod = 1;
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlGenericExtensionConfiguration));
        }

        /// <summary>
        /// Deserializes the specified S XML.
        /// </summary>
        /// <param name="sXml">The S XML.</param>
        public static XmlGenericExtensionConfiguration Deserialize(string sXml)
        {
            // Null, empty or malformed input returns a default instance and is never null.
            if (!string.IsNullOrEmpty(sXml))
            {
                var serializer = new XmlSerializer(typeof(XmlGenericExtensionConfiguration));
                try
                {
                    using (var textReader = new StringReader(sXml))
                    {
                        // The `as` cast guards the return type; a root element that does not match
                        // XmlRoot throws and is caught below.
                        return serializer.Deserialize(textReader) as XmlGenericExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlGenericExtensionConfiguration();
        }
    }
}
