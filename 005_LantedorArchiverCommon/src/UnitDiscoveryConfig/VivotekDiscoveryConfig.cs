using System.Net;
using System.Xml.Serialization;
using Lantedor.Net;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// Specific discovery info for Vivotek
    /// </summary>
    [XmlRoot("VivotekDiscoveryConfig")]
    public class VivotekDiscoveryConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VivotekDiscoveryConfig"/> class.
        /// </summary>
        public VivotekDiscoveryConfig()
        {
            Port = 80;
            StartIP = IPAddress.Parse("0");
            StopIP = IPAddress.Parse("255.255.255.255");
            UserName = string.Empty;
            Password = string.Empty;
        }

        #region Public Serializable Properties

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

        #endregion

        #region Public Properties

        /// <summary>
        /// Discovery detection range start IP
        /// </summary>
        [XmlIgnore]
        public IPAddress StartIP
        {
            get { return ((long)StartIPSerializable).ToIpAddress(); }
            // Non-IPv4 addresses are stored as 0 and read back as 0.0.0.0.
            set { StartIPSerializable = value.IsIPv4() ? (uint)value.ToLongValue() : 0; }
        }

        /// <summary>
        /// Discovery detection range stop IP
        /// </summary>
        [XmlIgnore]
        public IPAddress StopIP
        {
            get { return ((long)StopIPSerializable).ToIpAddress(); }
            // Same IPv4-only rule as StartIP; the range order is not checked.
            set { StopIPSerializable = value.IsIPv4() ? (uint)value.ToLongValue() : 0; }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserializes the specified XML.
        /// </summary>
        /// <param name="xml">The XML to deserialize.</param>
        /// <returns>The object created from deserializing the XML.</returns>
        public static VivotekDiscoveryConfig Deserialize(string xml)
        {
            // Elements absent from the XML keep the constructor defaults, such as port 80.
            return Serialization.SerializationHelper.Deserialize<VivotekDiscoveryConfig>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized XML string.</returns>
        public string Serialize()
        {
            return Serialization.SerializationHelper.SerializeToCompactXml(this, typeof(VivotekDiscoveryConfig));
        }

        #endregion
    }
}
