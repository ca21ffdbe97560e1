using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// Configuration necessary to discover a VCS unit.
    /// </summary>
    [XmlRoot("VCSDiscoveryConfig")]
    public class VCSDiscoveryConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VCSDiscoveryConfig"/> class.
        /// </summary>
        public VCSDiscoveryConfig()
        {
            // The default scan covers ports 1000 through 2000; the order of the bounds is not
            // enforced.
            StartPort = 1000;
            StopPort = 2000;
            Password = string.Empty;
            MulticastDiscovery = false;
            // The rate is stored as given; zero or negative values are not rejected.
            PacketPerSecond = 1000;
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
        /// Camera configuration password
        /// </summary>
        [XmlElement("Password")]
        public string Password { get; set; }

        /// <summary>
        /// Use multicast
        /// </summary>
        [XmlElement("MulticastDiscovery")]
        public int MulticastDiscoverySerializable { get; set; }

        /// <summary>
        /// Discovery packet send per second rate
        /// </summary>
        [XmlElement("PacketPerSecond")]
        public int PacketPerSecond { get; set; }
        #endregion

        #region Public Properties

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

        #endregion

        #region Serialization

        /// <summary>
        /// Deserializes the specified XML.
        /// </summary>
        /// <param name="xml">The XML to deserialize.</param>
        /// <returns>The object created from deserializing the XML.</returns>
        public static VCSDiscoveryConfig Deserialize(string xml)
        {
            // Elements absent from the XML keep the constructor defaults.
            return Serialization.SerializationHelper.Deserialize<VCSDiscoveryConfig>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized XML string.</returns>
        public string Serialize()
        {
            return Serialization.SerializationHelper.SerializeToCompactXml(this, typeof(VCSDiscoveryConfig));
        }

        #endregion
    }
}
