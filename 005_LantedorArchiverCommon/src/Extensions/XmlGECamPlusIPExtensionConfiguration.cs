#region Assembly references

using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

#endregion

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// GECamPlus video unit extension configuration.
    /// </summary>
    /// <remarks>
    /// This class can be serialized to xml.
    /// It is meant to be attached to a <c>VideoUnitExtension</c> 
    /// corresponding to a <c>GECamPlusIP</c>.
    /// </remarks>
    [XmlRoot("XmlGeCamPlusIPExtensionConfiguration")]
    [Serializable]
    public sealed class XmlGeCamPlusIPExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        /// <summary>
        /// Gets or sets the broadcast period.
        /// </summary>
        [XmlElement("BroadcastPeriod")]
        public int BroadcastPeriod { get; set; }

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
        /// Gets or sets the discovery port.
        /// </summary>
        /// <returns>Discovery port.</returns>
        [XmlElement("DiscoveryPort")]
        public override int DiscoveryPort { get; set; }

        /// <summary>
        /// Gets or sets the discovery reply port.
        /// </summary>
        [XmlElement("DiscoveryReplyPort")]
        public int DiscoveryReplyPort { get; set; }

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
        /// Gets or sets whether broadcast should be used for device discovery.
        /// </summary>
        [XmlElement("UseBroadcast")]
        public bool UseBroadcast { get; set; }

        /// <summary>
        /// Creates a new instance of the XmlGeCamPlusIPExtensionConfiguration class.
        /// </summary>
        public XmlGeCamPlusIPExtensionConfiguration()
        {
            // Defaults used when nothing is stored or the stored text fails to parse: discovery
            // 6005, reply 6006, timeout 15, unicast 1, broadcast on.
            const int defaultBroadcastPeriod = 1;
            BroadcastPeriod = defaultBroadcastPeriod;

            // Matches the pattern reply = discovery + 1 that the port constructor uses (6005 ->
            // 6006).
            const int defaultDiscoveryPort = 6005;
            DiscoveryPort = defaultDiscoveryPort;

            const int defaultDiscoveryReplyPort = 6006;
            DiscoveryReplyPort = defaultDiscoveryReplyPort;

            const int defaultTransactionTimeout = 15;
            TransactionTimeout = defaultTransactionTimeout;

            const int defaultUnicastPeriod = 1;
            UnicastPeriod = defaultUnicastPeriod;

            const bool defaultUseBroadcast = true;
            UseBroadcast = defaultUseBroadcast;
        }

        /// <summary>
        /// Creates a new instance of the XmlGeCamPlusIPExtensionConfiguration class.
        /// </summary>
        public XmlGeCamPlusIPExtensionConfiguration(int discoveryPort)
        {
            const int defaultBroadcastPeriod = 1;
            BroadcastPeriod = defaultBroadcastPeriod;

            // The value passed in is used as given, with no range check; ExtensionBuilder can pass
            // 0 here.
            DiscoveryPort = discoveryPort;

            // Derived value: port 7000 gives reply port 7001. An int.MaxValue input overflows to a
            // negative number with no error, since the code does not use checked arithmetic.
            DiscoveryReplyPort = discoveryPort + 1;

            const int defaultTransactionTimeout = 15;
            TransactionTimeout = defaultTransactionTimeout;

            const int defaultUnicastPeriod = 1;
            UnicastPeriod = defaultUnicastPeriod;

            const bool defaultUseBroadcast = true;
            UseBroadcast = defaultUseBroadcast;
        }

        #region Serialization methods

        /// <summary>
        /// Serializes this instance of the XmlGeCamPlusIPExtensionConfiguration class to an xml string.
        /// </summary>
        /// <returns>The xml representation of the instance.</returns>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlGeCamPlusIPExtensionConfiguration));
        }

        /// <summary>
        /// Creates a new instance of the XmlGeCamPlusIPExtensionConfiguration class from an xml serialized instance of the class.
        /// </summary>
        /// <returns>A new instance of the XmlGeCamPlusIPExtensionConfiguration class.</returns>
        public static XmlGeCamPlusIPExtensionConfiguration Deserialize(string sXml)
        {
            // Any failure falls back to the parameterless defaults and loses the caller's port;
            // DiscoveryPort then reads 6005.
            if (!string.IsNullOrEmpty(sXml))
            {
                XmlSerializer oXmlSerializer = new XmlSerializer(typeof(XmlGeCamPlusIPExtensionConfiguration));

                try
                {
                    using (StringReader stringReader = new StringReader(sXml))
                    {
                        return oXmlSerializer.Deserialize(stringReader) as XmlGeCamPlusIPExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlGeCamPlusIPExtensionConfiguration();
        }
        
        #endregion
    }
}
