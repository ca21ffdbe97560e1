using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// Configuration necessary to discover a VSIP (based on OnVIF) unit.
    /// </summary>
    [XmlRoot("VSIPDiscoveryConfig")]
    public class VSIPDiscoveryConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VSIPDiscoveryConfig"/> class.
        /// </summary>
        public VSIPDiscoveryConfig()
        {
            // The default scan covers ports 4000 through 6000.
            StartPort = 4000;
            StopPort = 6000;
            // Unique port defaults to on and unicast response defaults to on, while multicast
            // defaults to off; each is stored as 0 or 1.
            UseUniquePort = true;
            CACertificate = string.Empty;
            // These strings are written to the XML exactly as they are held.
            SSLPassKey = string.Empty;
            PacketPerSecond = 1000;
            MulticastDiscovery = false;
            UnicastResponse = true;
        }

        #region Public Serializable Properties

        /// <summary>
        /// Discovery scan starting port
        /// </summary>
        [XmlElement("StartPort")]
        public int StartPort { get; set; }

        /// <summary>
        /// Discovery scan stopping port
        /// </summary>
        [XmlElement("StopPort")]
        public int StopPort { get; set; }

        /// <summary>
        /// Use unique port
        /// </summary>
        [XmlElement("UseUniquePort")]
        public int UseUniquePortSerializable { get; set; }

        /// <summary>
        /// Camera ssl certificate
        /// </summary>
        [XmlElement("CACertificate")]
        public string CACertificate { get; set; }

        /// <summary>
        /// Camera ssl key
        /// </summary>
        [XmlElement("SSLPassKey")]
        public string SSLPassKey { get; set; }

        /// <summary>
        /// Discovery packet send per second rate
        /// </summary>
        [XmlElement("PacketPerSecond")]
        public int PacketPerSecond { get; set; }

        /// <summary>
        /// Use multicast
        /// </summary>
        [XmlElement("MulticastDiscovery")]
        public int MulticastDiscoverySerializable { get; set; }

        /// <summary>
        /// Use unicast response
        /// </summary>
        [XmlElement("UnicastResponse")]
        public int UnicastResponseSerializable { get; set; }
        #endregion

        #region Public Properties

        /// <summary>
        /// Use unique port
        /// </summary>
        [XmlIgnore]
        public bool UseUniquePort
        {
            get
            {
                // Any nonzero stored value reads as true.
                return UseUniquePortSerializable != 0;
            }
            set
            {
                UseUniquePortSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Use multicast
        /// </summary>
        [XmlIgnore]
        public bool MulticastDiscovery
        {
            get
            {
                // Any nonzero stored value reads as true.
                return MulticastDiscoverySerializable != 0;
            }
            set
            {
                MulticastDiscoverySerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Use unicast response
        /// </summary>
        [XmlIgnore]
        public bool UnicastResponse
        {
            get
            {
                // Any nonzero stored value reads as true.
                return UnicastResponseSerializable != 0;
            }
            set
            {
                UnicastResponseSerializable = value ? 1 : 0;
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserializes the specified XML.
        /// </summary>
        /// <param name="xml">The XML to deserialize.</param>
        /// <returns>The object created from deserializing the XML.</returns>
        public static VSIPDiscoveryConfig Deserialize(string xml)
        {
            // A missing UseUniquePort or UnicastResponse element keeps the default of true.
            return Serialization.SerializationHelper.Deserialize<VSIPDiscoveryConfig>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized XML string.</returns>
        public string Serialize()
        {
            return Serialization.SerializationHelper.SerializeToCompactXml(this, typeof(VSIPDiscoveryConfig));
        }

        #endregion
    }
}
