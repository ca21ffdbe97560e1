using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Lantedor.Serialization;


namespace Lantedor.Archiver.Common.Extensions
{
    #region Extensions settings

    /// <summary>
    /// Serialized with XmlSerializer, so it needs the public parameterless constructor and public
    /// read/write properties.
    /// </summary>
    [Serializable]
    [XmlRoot("XmlActiExtensionConfiguration")]
    public sealed class XmlActiExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        #region Access Methods

        /// <summary>
        /// The period, in seconds, of the broadcasting search operation
        /// </summary>
        [XmlElement("BroadcastPeriod")]
        public Int32 BroadcastPeriod { get; set; }

        [XmlElement("DefaultPassword")]
        public String DefaultPassword { get; set; }

        [XmlElement("DefaultUsername")]
        public String DefaultUsername { get; set; }

        /// <summary>
        /// The UDP port to use to detect the Security Cameras. THis value must match the value that is configured into the security camera.
        /// This port is also used as the listening port that the Omnicast software will use to receive answers from the security camera.
        /// </summary>
        [XmlElement("DiscoveryPort")]
        public override Int32 DiscoveryPort { get; set; }

        [XmlElement("DiscoveryReplyPort")]
        public Int32 DiscoveryReplyPort { get; set; }

        [XmlElement("TransactionTimeout")]
        public Int32 TransactionTimeout { get; set; }

        [XmlElement("UnicastPeriod")]
        public Int32 UnicastPeriod { get; set; }

        [XmlElement("UseBroadcast")]
        public Boolean UseBroadcast { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// These defaults are used by XmlSerializer and by Deserialize when parsing fails.
        /// DefaultUsername and DefaultPassword stay null.
        /// </summary>
        public XmlActiExtensionConfiguration()
        {
            this.BroadcastPeriod = 1;
            this.DiscoveryPort = 6005;
            this.DiscoveryReplyPort = 6006;
            this.TransactionTimeout = 15;
            this.UnicastPeriod = 1;
            this.UseBroadcast = true;
        }

        /// <summary>
        /// The reply port is always one above the discovery port, so 6005 gives 6006. A port of
        /// Int32.MaxValue overflows to a negative reply port, since the code is unchecked.
        /// </summary>
        public XmlActiExtensionConfiguration(int discoveryPort)
        {
            this.BroadcastPeriod = 1;
            this.DiscoveryPort = discoveryPort;
            this.DiscoveryReplyPort = discoveryPort + 1;
            this.TransactionTimeout = 15;
            this.UnicastPeriod = 1;
            this.UseBroadcast = true;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// A null or empty string, malformed XML or a different root element all return a fresh
        /// default instance and never throw.
        /// </summary>
        public static XmlActiExtensionConfiguration Deserialize(String sXml)
        {
            if (!String.IsNullOrEmpty(sXml))
            {
                XmlSerializer xs = new XmlSerializer(typeof(XmlActiExtensionConfiguration));

                try
                {
                    using (StringReader sr = new StringReader(sXml))
                    {
                        // Elements missing from the XML keep the defaults set by the parameterless
                        // constructor.
                        return xs.Deserialize(sr) as XmlActiExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlActiExtensionConfiguration();
        }

        public String Serialize()
        {
            // Produces the string that the extension stores in SpecificSettings.
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlActiExtensionConfiguration));
        }

        #endregion
    }

    #endregion
}
