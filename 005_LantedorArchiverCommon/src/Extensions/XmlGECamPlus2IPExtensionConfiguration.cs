#region Assembly references

using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

#endregion

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// GECamPlus2 video unit extension configuration.
    /// </summary>
    /// <remarks>
    /// This class can be serialized to xml.
    /// It is meant to be attached to a <c>VideoUnitExtension</c> corresponding
    /// to a <c>GECamPlus2</c>.
    /// </remarks>
    [XmlRoot("XmlGeCamPlus2IPExtensionConfiguration")]
    [Serializable]
    public sealed class XmlGeCamPlus2IPExtensionConfiguration : XmlVideoUnitExtensionConfiguration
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
        /// Gets or sets the notification channel.
        /// </summary>
        [XmlElement("NotificationChannel")]
        public int NotificationChannel { get; set; }

        /// <summary>
        /// Gets or sets the TCP port.
        /// </summary>
        [XmlElement("TcpPort")]
        public int TcpPort { get; set; }

        /// <summary>
        /// Gets or sets the Transaction timeout.
        /// </summary>
        [XmlElement("TransactionTimeout")]
        public int TransactionTimeout { get; set; }

        /// <summary>
        /// Gets or sets the unicast period.
        /// </summary>
        [XmlElement("UnicastPeriod")]
        public int UnicastPeriod { get; set; }

        /// <summary>
        /// Creates a new instance of the XmlGeCamPlus2IPExtensionConfiguration class.
        /// </summary>
        public XmlGeCamPlus2IPExtensionConfiguration()
        {
            // These defaults are also what any failed Deserialize returns, so they double as the
            // fallback configuration.
            const int defaultTcpPort = 1819;
            TcpPort = defaultTcpPort;

            const int defaultNotificationChannel = 1;
            NotificationChannel = defaultNotificationChannel;

            const int defaultTransactionTimeout = 10;
            TransactionTimeout = defaultTransactionTimeout;

            const int defaultUnicastPeriod = 1;
            UnicastPeriod = defaultUnicastPeriod;
        }

        #region Serialization methods

        /// <summary>
        /// Serializes this instance of the XmlGeCamPlus2IPExtensionConfiguration class to an xml string.
        /// </summary>
        /// <returns>The xml representation of the instance.</returns>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlGeCamPlus2IPExtensionConfiguration));
        }

        /// <summary>
        /// Creates a new instance of the XmlGeCamPlus2IPExtensionConfiguration class from an xml serialized instance of the class.
        /// </summary>
        /// <returns>A new instance of the XmlGeCamPlus2IPExtensionConfiguration class.</returns>
        public static XmlGeCamPlus2IPExtensionConfiguration Deserialize(string sXml)
        {
            // A null, empty or malformed string, or XML of another root type, all give a default
            // instance; no exception reaches the caller.
            if (!string.IsNullOrEmpty(sXml))
            {
                XmlSerializer oXmlSerializer = new XmlSerializer(typeof(XmlGeCamPlus2IPExtensionConfiguration));

                try
                {
                    using (StringReader stringReader = new StringReader(sXml))
                    {
                        return oXmlSerializer.Deserialize(stringReader) as XmlGeCamPlus2IPExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            // DefaultUsername and DefaultPassword stay null here.
            return new XmlGeCamPlus2IPExtensionConfiguration();
        }
        
        #endregion
    }
}
