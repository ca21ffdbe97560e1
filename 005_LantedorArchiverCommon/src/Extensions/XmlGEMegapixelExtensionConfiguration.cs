#region Assembly references

using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

#endregion

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// GEMegapixel video unit extension configuration.
    /// </summary>
    /// <remarks>
    /// This class can be serialized to xml.
    /// It is meant to be attached to a <c>VideoUnitExtension</c> corresponding
    /// to a <c>GEMegapixel</c>.
    /// </remarks>
    [XmlRoot("XmlGeMegapixelExtensionConfiguration")]
    [Serializable]
    public sealed class XmlGeMegapixelExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        /// <summary>
        /// Gets or sets the default password.
        /// </summary>
        [XmlElement("DefaultPassword")]
        public string DefaultPassword { get; set; }

        /// <summary>
        /// Gets or sets the default username.
        /// </summary>
        [XmlElement("DefaultUsername")]
        public string DefaultUsername { get; set; }

        /// <summary>
        /// Gets or sets the transaction timeout.
        /// </summary>
        [XmlElement("TransactionTimeout")]
        public int TransactionTimeout { get; set; }

        /// <summary>
        /// Gets or sets the unicast period.
        /// </summary>
        [XmlElement("UnicastPeriod")]
        public int UnicastPeriod { get; set; }

        /// <summary>
        /// Creates a new instance of the XmlGeMegapixelExtensionConfiguration class.
        /// </summary>
        public XmlGeMegapixelExtensionConfiguration()
        {
            // These defaults are also what Deserialize returns on any failure.
            const int defaultTransactionTimeout = 15;
            TransactionTimeout = defaultTransactionTimeout;

            const int defaultUnicastPeriod = 1;
            UnicastPeriod = defaultUnicastPeriod;
        }

        #region Serialization methods

        /// <summary>
        /// Serializes this instance of the XmlGeMegapixelExtensionConfiguration class to an xml string.
        /// </summary>
        /// <returns>The xml representation of the instance.</returns>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlGeMegapixelExtensionConfiguration));
        }

        /// <summary>
        /// Creates a new instance of the XmlGeMegapixelExtensionConfiguration class from an xml serialized instance of the class.
        /// </summary>
        /// <returns>A new instance of the XmlGeMegapixelExtensionConfiguration class.</returns>
        public static XmlGeMegapixelExtensionConfiguration Deserialize(string sXml)
        {
            // Null, empty or invalid XML returns a default instance instead of throwing.
            if (!string.IsNullOrEmpty(sXml))
            {
                XmlSerializer oXmlSerializer = new XmlSerializer(typeof(XmlGeMegapixelExtensionConfiguration));

                try
                {
                    using (StringReader stringReader = new StringReader(sXml))
                    {
                        return oXmlSerializer.Deserialize(stringReader) as XmlGeMegapixelExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlGeMegapixelExtensionConfiguration();
        }
        
        #endregion
    }
}
