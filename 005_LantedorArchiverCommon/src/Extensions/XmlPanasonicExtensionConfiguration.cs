using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    [Serializable]
    [XmlRoot("XmlPanasonicExtensionConfiguration")]
    public sealed class XmlPanasonicExtensionConfiguration : XmlVideoUnitExtensionConfiguration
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
        /// Whether or not to use https
        /// </summary>
        [XmlElement("UseHttps")]
        public bool UseHttps { get; set; }

        /// <summary>
        /// The unicast period
        /// </summary>
        [XmlElement("UnicastPeriod")]
        public int UnicastPeriod { get; set; }

        /// <summary>
        /// The Tcp port
        /// </summary>
        [XmlElement("TcpPort")]
        public int TcpPort { get; set; }

        /// <summary>
        /// TcpPort defaults to 1818 and feeds TcpNotificationPort; setting UseHttps to false
        /// repeats the bool default, so this line changes nothing.
        /// </summary>
        public XmlPanasonicExtensionConfiguration()
        {
            TcpPort = 1818;
            TransactionTimeout = 10;
            UnicastPeriod = 1;
            UseHttps = false;
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlPanasonicExtensionConfiguration));
        }

        /// <summary>
        /// Deserializes the specified S XML.
        /// </summary>
        /// <param name="sXml">The S XML.</param>
        public static XmlPanasonicExtensionConfiguration Deserialize(string sXml)
        {
            // Null, empty or malformed XML returns the defaults, never null.
            if (!string.IsNullOrEmpty(sXml))
            {
                var serializer = new XmlSerializer(typeof(XmlPanasonicExtensionConfiguration));
                try
                {
                    using (var textReader = new StringReader(sXml))
                    {
                        return serializer.Deserialize(textReader) as XmlPanasonicExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlPanasonicExtensionConfiguration();
        }
    }
}
