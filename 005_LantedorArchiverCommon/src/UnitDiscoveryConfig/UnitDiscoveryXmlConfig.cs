using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// General discovery settings that are not tied to a single vendor.
    /// </summary>
    [XmlRoot("UnitDiscoveryXmlConfig")]
    public class UnitDiscoveryXmlConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnitDiscoveryXmlConfig"/> class.
        /// </summary>
        public UnitDiscoveryXmlConfig()
        {
            // Stored as 1 through the int shadow property, so searching extensions is on by
            // default.
            SearchExtensions = true;
            // The value is kept as an index or identifier exactly as given; nothing here checks
            // its range.
            NetworkCard = 0;
        }

        #region Public Serializable Properties

        /// <summary>
        /// Gets or sets the SearchExtensions
        /// </summary>
        [XmlElement("SearchExtensions")]
        public int SearchExtensionsSerializable { get; set; }

        /// <summary>
        /// Gets or sets the NetworkCard
        /// </summary>
        [XmlElement("NetworkCard")]
        public int NetworkCard { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether to search for extensions.
        /// </summary>
        [XmlIgnore]
        public bool SearchExtensions
        {
            get
            {
                // Any nonzero stored value reads as true.
                return SearchExtensionsSerializable != 0;
            }
            set
            {
                SearchExtensionsSerializable = value ? 1 : 0;
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserializes the specified XML.
        /// </summary>
        /// <param name="xml">The XML to deserialize.</param>
        /// <returns>The object created from deserializing the XML.</returns>
        public static UnitDiscoveryXmlConfig Deserialize(string xml)
        {
            // A missing SearchExtensions element keeps the default of 1 (true).
            return Serialization.SerializationHelper.Deserialize<UnitDiscoveryXmlConfig>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized XML string.</returns>
        public string Serialize()
        {
            return Serialization.SerializationHelper.SerializeToCompactXml(this, typeof(UnitDiscoveryXmlConfig));
        }

        #endregion
    }
}
