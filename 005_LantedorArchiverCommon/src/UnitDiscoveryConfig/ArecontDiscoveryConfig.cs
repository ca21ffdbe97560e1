using System.Net;
using System.Xml.Serialization;

using Lantedor.Net;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// Specific discovery information for an Arecont camera
    /// </summary>
    [XmlRoot("ArecontDiscoveryConfig")]
    public class ArecontDiscoveryConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArecontDiscoveryConfig"/> class.
        /// </summary>
        public ArecontDiscoveryConfig()
        {
            StartIP = IPAddress.Parse("0");
            StopIP = IPAddress.Parse("255.255.255.255");
            Username = string.Empty;
            Password = string.Empty;
        }

        #region Public Serializable Properties

        /// <summary>
        /// Discovery range start IP
        /// </summary>
        [XmlElement("StartIP")]
        public uint StartIPSerializable { get; set; }

        /// <summary>
        /// Discovery range stop IP
        /// </summary>
        [XmlElement("StopIP")]
        public uint StopIPSerializable { get; set; }

        #endregion

        #region Public Properties
        
        /// <summary>
        /// Discovery range start IP
        /// </summary>
        [XmlIgnore]
        public IPAddress StartIP
        {
            get { return ((long)StartIPSerializable).ToIpAddress(); }
            // Only IPv4 fits in the 32-bit element; any other address family is stored as 0, which
            // reads back as 0.0.0.0. A null value throws here unless IsIPv4 handles null.
            set { StartIPSerializable = value.IsIPv4() ? (uint)value.ToLongValue() : 0; }
        }

        /// <summary>
        /// Discovery range stop IP
        /// </summary>
        [XmlIgnore]
        public IPAddress StopIP
        {
            get { return ((long)StopIPSerializable).ToIpAddress(); }
            // Same rule as StartIP: non-IPv4 addresses collapse to 0. Nothing here keeps StopIP at
            // or above StartIP.
            set { StopIPSerializable = value.IsIPv4() ? (uint)value.ToLongValue() : 0; }
        }

        /// <summary>
        /// Security Username
        /// </summary>
        [XmlElement("Username")]
        public string Username { get; set; }

        /// <summary>
        /// Security Password
        /// </summary>
        [XmlElement("Password")]
        public string Password { get; set; }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserializes the specified XML.
        /// </summary>
        /// <param name="xml">The XML to deserialize.</param>
        /// <returns>The object created from deserializing the XML.</returns>
        public static ArecontDiscoveryConfig Deserialize(string xml)
        {
            // Elements missing from the XML keep the values set by the constructor, because
            // XmlSerializer builds the object with the parameterless constructor first.
            return Serialization.SerializationHelper.Deserialize<ArecontDiscoveryConfig>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized XML string.</returns>
        public string Serialize()
        {
            // The credentials are written into the XML exactly as they are held in the properties.
            return Serialization.SerializationHelper.SerializeToCompactXml(this, typeof(ArecontDiscoveryConfig));
        }

        #endregion
    }
}
