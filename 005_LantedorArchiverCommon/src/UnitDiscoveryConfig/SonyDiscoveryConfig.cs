using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// Discovery configuration necessary to discover a Sony unit
    /// </summary>
    [XmlRoot("SonyDiscoveryConfig")]
    public class SonyDiscoveryConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SonyDiscoveryConfig"/> class.
        /// </summary>
        public SonyDiscoveryConfig()
        {
            UserName = string.Empty;
            Password = string.Empty;
            // The flag is persisted as 0 or 1 through UseHttpsSerializable.
            UseHttps = false;
        }

        #region Public Serializable Properties

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        [XmlElement("UserName")]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        [XmlElement("Password")]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use https].
        /// </summary>
        [XmlElement("UseHttps")]
        public int UseHttpsSerializable { get; set; }

        #endregion

        #region Public Properties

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
        public static SonyDiscoveryConfig Deserialize(string xml)
        {
            // A missing UseHttps element leaves HTTPS off.
            return Serialization.SerializationHelper.Deserialize<SonyDiscoveryConfig>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized XML string.</returns>
        public string Serialize()
        {
            return Serialization.SerializationHelper.SerializeToCompactXml(this, typeof(SonyDiscoveryConfig));
        }

        #endregion     
    }
}
