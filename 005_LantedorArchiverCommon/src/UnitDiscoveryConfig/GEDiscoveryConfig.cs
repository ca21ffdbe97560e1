using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// Configuration necessary to discover a GE unit
    /// </summary>
    [XmlRoot("GEDiscoveryConfig")]
    public class GEDiscoveryConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GEDiscoveryConfig"/> class.
        /// </summary>
        public GEDiscoveryConfig()
        {
            // Start and stop are equal by default, so only a single port is scanned; nothing
            // checks that StartPort does not exceed StopPort.
            StartPort = 8092;
            StopPort = 8092;
            // The rate is stored as given; zero or negative values are not rejected here.
            PacketPerSecond = 1000;
            Password = string.Empty;
        }

        #region Public Properties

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
        /// Discovery packet send per second rate
        /// </summary>
        [XmlElement("PacketPerSecond")]
        public int PacketPerSecond { get; set; }

        /// <summary>
        /// Camera configuration password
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
        public static GEDiscoveryConfig Deserialize(string xml)
        {
            // Elements absent from the XML keep the constructor defaults.
            return Serialization.SerializationHelper.Deserialize<GEDiscoveryConfig>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized XML string.</returns>
        public string Serialize()
        {
            return Serialization.SerializationHelper.SerializeToCompactXml(this, typeof(GEDiscoveryConfig));
        }

        #endregion
    }
}
