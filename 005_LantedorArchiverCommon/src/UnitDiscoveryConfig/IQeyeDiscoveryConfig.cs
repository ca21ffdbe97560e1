using System.Net;
using System.Xml.Serialization;
using Lantedor.Net;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// Discovery settings for an IQeye unit; unlike similar configs it has no HTTPS option.
    /// </summary>
    [XmlRoot("IQeyeDiscoveryConfig")]
    public class IQeyeDiscoveryConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IQeyeDiscoveryConfig"/> class.
        /// </summary>
        public IQeyeDiscoveryConfig()
        {
            IpScan = false;
            Port = 80;
            StartIP = IPAddress.Parse("0");
            StopIP = IPAddress.Parse("255.255.255.255");
            UserName = string.Empty;
            Password = string.Empty;
        }

        #region Public Serializable Properties

        /// <summary>
        /// Gets or sets the ip scan status.
        /// </summary>
        [XmlElement("IpScan")]
        public int IpScanSerializable { get; set; }

        /// <summary>
        /// Discovery HTTP Port.
        /// </summary>
        [XmlElement("Port")]
        public int Port { get; set; }

        /// <summary>
        /// Discovery detection range start IP.
        /// </summary>
        [XmlElement("StartIP")]
        public uint StartIPSerializable { get; set; }

        /// <summary>
        /// Discovery detection range stop IP.
        /// </summary>
        [XmlElement("StopIP")]
        public uint StopIPSerializable { get; set; }

        /// <summary>
        /// Security UserName.
        /// </summary>
        [XmlElement("UserName")]
        public string UserName { get; set; }

        /// <summary>
        /// Security Password.
        /// </summary>
        [XmlElement("Password")]
        public string Password { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the [ip scan].
        /// </summary>
        [XmlIgnore]
        public bool IpScan
        {
            get
            {
                // Any nonzero stored value reads as true.
                return IpScanSerializable != 0;
            }
            set
            {
                IpScanSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Discovery detection range start IP
        /// </summary>
        [XmlIgnore]
        public IPAddress StartIP
        {
            get { return ((long)StartIPSerializable).ToIpAddress(); }
            // Only IPv4 fits in the 32-bit element; other families become 0, which reads back as
            // 0.0.0.0.
            set { StartIPSerializable = value.IsIPv4() ? (uint)value.ToLongValue() : 0; }
        }

        /// <summary>
        /// Discovery detection range stop IP.
        /// </summary>
        [XmlIgnore]
        public IPAddress StopIP
        {
            get { return ((long)StopIPSerializable).ToIpAddress(); }
            // Same IPv4-only rule; StopIP may be set below StartIP without error.
            set { StopIPSerializable = value.IsIPv4() ? (uint)value.ToLongValue() : 0; }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserializes the specified XML.
        /// </summary>
        /// <param name="xml">The XML to deserialize.</param>
        /// <returns>The object created from deserializing the XML.</returns>
        public static IQeyeDiscoveryConfig Deserialize(string xml)
        {
            // Elements absent from the XML keep the constructor defaults.
            return Serialization.SerializationHelper.Deserialize<IQeyeDiscoveryConfig>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized XML string.</returns>
        public string Serialize()
        {
            return Serialization.SerializationHelper.SerializeToCompactXml(this, typeof(IQeyeDiscoveryConfig));
        }

        #endregion
    }
}
