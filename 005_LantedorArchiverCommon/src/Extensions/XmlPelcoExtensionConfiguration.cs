using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    [Serializable]
    [XmlRoot("XmlPelcoExtensionConfiguration")]
    public sealed class XmlPelcoExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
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
        /// Transaction Timeout
        /// </summary>
        [XmlElement("TransactionTimeout")]
        public int TransactionTimeout { get; set; }

        /// <summary>
        /// The unicast period
        /// </summary>
        [XmlElement("UnicastPeriod")]
        public int UnicastPeriod { get; set; }

        /// <summary>
        /// At 35, this is the largest timeout default among these vendors; it applies only when the
        /// XML omits the element.
        /// </summary>
        public XmlPelcoExtensionConfiguration()
        {
            TransactionTimeout = 35;
            UnicastPeriod = 1;
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlPelcoExtensionConfiguration));
        }

        /// <summary>
        /// Deserializes the specified S XML.
        /// </summary>
        /// <param name="sXml">The S XML.</param>
        public static XmlPelcoExtensionConfiguration Deserialize(string sXml)
        {
            // Any empty or failing input returns a default instance, so callers never see null.
            if (!string.IsNullOrEmpty(sXml))
            {
                var serializer = new XmlSerializer(typeof(XmlPelcoExtensionConfiguration));
                try
                {
                    using (var textReader = new StringReader(sXml))
                    {
                        return serializer.Deserialize(textReader) as XmlPelcoExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlPelcoExtensionConfiguration();
        }
    }
}
