using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// Configuration necessary to discover a Pelco unit
    /// </summary>
    [XmlRoot("PelcoDiscoveryConfig")]
    public class PelcoDiscoveryConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PelcoDiscoveryConfig"/> class.
        /// </summary>
        public PelcoDiscoveryConfig()
        {
            // Empty strings rather than null, so the elements are written even before any
            // credentials are set.
            Username = string.Empty;
            EncryptedPassword = string.Empty;
        }

        #region Public Serializable Properties

        /// <summary>
        /// Gets or sets the User Name
        /// </summary>
        [XmlElement("Username")]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the EncryptedPassword
        /// </summary>
        [XmlElement("EncryptedPassword")]
        public string EncryptedPassword { get; set; }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserializes the specified XML.
        /// </summary>
        /// <param name="xml">The XML to deserialize.</param>
        /// <returns>The object created from deserializing the XML.</returns>
        public static PelcoDiscoveryConfig Deserialize(string xml)
        {
            // Elements absent from the XML keep the empty-string defaults.
            return Serialization.SerializationHelper.Deserialize<PelcoDiscoveryConfig>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized XML string.</returns>
        public string Serialize()
        {
            // The password value is written exactly as it is held in EncryptedPassword.
            return Serialization.SerializationHelper.SerializeToCompactXml(this, typeof(PelcoDiscoveryConfig));
        }

        #endregion
    }
}
