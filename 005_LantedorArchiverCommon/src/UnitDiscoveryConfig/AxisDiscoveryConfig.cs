using System.Net;
using System.Xml.Serialization;
using Lantedor.Net;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// Configuration necessary to discover an Axis unit
    /// </summary>
    [XmlRoot("AxisDiscoveryConfig")]
    public class AxisDiscoveryConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AxisDiscoveryConfig"/> class.
        /// </summary>
        public AxisDiscoveryConfig()
        {
            // Booleans are persisted as 0 or 1 through the int shadow property, so the XML holds
            // numbers rather than true or false.
            IpScan = false;
            Port = 80;
            StartIP = IPAddress.Parse("0");
            StopIP = IPAddress.Parse("255.255.255.255");
            UserName = string.Empty;
            Password = string.Empty;
            UseHttps = false;
        }

        #region Public Serializable Properties

        /// <summary>
        /// Gets or sets the ip scan status.
        /// </summary>
        [XmlElement("IpScan")]
        public int IpScanSerializable { get; set; }

        /// <summary>
        /// Discovery HTTP Port
        /// </summary>
        [XmlElement("Port")]
        public int Port { get; set; }

        /// <summary>
        /// Discovery detection range start IP
        /// </summary>
        [XmlElement("StartIP")]
        public uint StartIPSerializable { get; set; }

        /// <summary>
        /// Discovery detection range stop IP.
        /// </summary>
        [XmlElement("StopIP")]
        public uint StopIPSerializable { get; set; }

        /// <summary>
        /// Security UserName
        /// </summary>
        [XmlElement("UserName")]
        public string UserName { get; set; }

        /// <summary>
        /// Security Password
        /// </summary>
        [XmlElement("Password")]
        public string Password { get; set; }

        /// <summary>
        /// Enables camera discovery with https protocols.
        /// </summary>
        [XmlElement("UseHttps")]
        public int UseHttpsSerializable { get; set; }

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
                // Any nonzero stored value, not only 1, reads as true.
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
            // Only IPv4 addresses are stored; other families become 0 and read back as 0.0.0.0.
            set { StartIPSerializable = value.IsIPv4() ? (uint)value.ToLongValue() : 0; }
        }

        /// <summary>
        /// Discovery detection range stop IP
        /// </summary>
        [XmlIgnore]
        public IPAddress StopIP
        {
            get { return ((long)StopIPSerializable).ToIpAddress(); }
            // Same IPv4-only rule as StartIP; no ordering between start and stop is enforced.
            set { StopIPSerializable = value.IsIPv4() ? (uint)value.ToLongValue() : 0; }
        }

        /// <summary>
        /// Gets or sets Enables camera discovery with https protocols.
        /// </summary>
        [XmlIgnore]
        public bool UseHttps
        {
            get
            {
                // Any nonzero stored value means HTTPS is on.
                return UseHttpsSerializable != 0;
            }
            set
            {
                UseHttpsSerializable = value ? 1 : 0;
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserializes the specified XML.
        /// </summary>
        /// <param name="xml">The XML to deserialize.</param>
        /// <returns>The object created from deserializing the XML.</returns>
        public static AxisDiscoveryConfig Deserialize(string xml)
        {
            // Elements absent from the XML keep their constructor defaults, such as port 80 and
            // HTTPS off.
            return Serialization.SerializationHelper.Deserialize<AxisDiscoveryConfig>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized XML string.</returns>
        public string Serialize()
        {
            return Serialization.SerializationHelper.SerializeToCompactXml(this, typeof(AxisDiscoveryConfig));
        }

        #endregion
    }
}
