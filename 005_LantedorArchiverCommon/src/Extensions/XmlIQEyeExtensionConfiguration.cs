using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    [Serializable]
    [XmlRoot("XmlIQEyeExtensionConfiguration")]
    public sealed class XmlIQEyeExtensionConfiguration : XmlVideoUnitExtensionConfiguration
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
        /// This timeout default of 10 differs from the 15 used by several other vendors; it applies
        /// only when the element is absent.
        /// </summary>
        public XmlIQEyeExtensionConfiguration()
        {
            TransactionTimeout = 10;
            UnicastPeriod = 1;
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlIQEyeExtensionConfiguration));
        }

        /// <summary>
        /// Deserializes the specified S XML.
        /// </summary>
        /// <param name="sXml">The S XML.</param>
        public static XmlIQEyeExtensionConfiguration Deserialize(string sXml)
        {
            // Any failure returns a default instance, so the result is never null.
            if (!string.IsNullOrEmpty(sXml))
            {
                var serializer = new XmlSerializer(typeof(XmlIQEyeExtensionConfiguration));
                try
                {
                    using (var textReader = new StringReader(sXml))
                    {
                        return serializer.Deserialize(textReader) as XmlIQEyeExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlIQEyeExtensionConfiguration();
        }
    }
}
