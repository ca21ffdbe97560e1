using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// Configuration necessary to discover a Generic+ unit
    /// </summary>
    [XmlRoot("GenericPlusDiscoveryConfig")]
    public class GenericPlusDiscoveryConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericPlusDiscoveryConfig"/> class.
        /// </summary>
        public GenericPlusDiscoveryConfig()
        {
            DriverGuid = Guid.Empty;
            DiscoveryGuid = Guid.Empty;
            DynamicUIXml = string.Empty;
            UnitDriverName = string.Empty;
            Username = string.Empty;
            EncryptedPassword = string.Empty;
            ServiceUri = string.Empty;
            // Unlike the other configs, UseSsl is serialized directly as an XML boolean, so the
            // element holds true or false rather than 0 or 1.
            UseSsl = false;
        }

        #region Public Serializable Properties

        /// <summary>
        /// Gets or sets the DriverGuid.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("DriverGuid")]
        public string DriverGuidSerialize
        {
            // Format "B" writes the GUID in braces; Guid.Empty is written as all zeros in braces.
            get { return DriverGuid.ToString("B"); }
            // new Guid throws on null or on text that is not a GUID, so a present but malformed
            // DriverGuid element makes the whole deserialization fail.
            set { DriverGuid = new Guid(value); }
        }

        /// <summary>
        /// Flavour discovery method GUID
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("DiscoveryGuid")]
        public string DiscoveryGuidSerialize
        {
            get { return DiscoveryGuid.ToString("B"); }
            // Same rule as DriverGuid: malformed text throws during deserialization, while a
            // missing element keeps Guid.Empty.
            set { DiscoveryGuid = new Guid(value); }
        }

        /// <summary>
        /// Got-Sapi dynamic UI collected from GotNet DLL call
        /// </summary>
        [XmlElement("DynamicUIXml")]
        public string DynamicUIXml { get; set; }

        /// <summary>
        /// Unit driver name
        /// </summary>
        [XmlElement("UnitDriverName")]
        public string UnitDriverName { get; set; }

        /// <summary>
        /// Security Username
        /// </summary>
        [XmlElement("Username")]
        public string Username { get; set; }

        /// <summary>
        /// Security EncryptedPassword
        /// </summary>
        [XmlElement("EncryptedPassword")]
        public string EncryptedPassword { get; set; }

        /// <summary>
        /// Service Uri
        /// </summary>
        [XmlElement("ServiceUri")]
        public string ServiceUri { get; set; }

        /// <summary>
        /// Use Ssl
        /// </summary>
        [XmlElement("UseSsl")]
        public bool UseSsl { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Flavour driver GUID
        /// </summary>
        [XmlIgnore]
        public Guid DriverGuid { get; set; }

        /// <summary>
        /// Flavour discovery method GUID
        /// </summary>
        [XmlIgnore]
        public Guid DiscoveryGuid { get; set; }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserializes the specified XML.
        /// </summary>
        /// <param name="xml">The XML to deserialize.</param>
        /// <returns>The object created from deserializing the XML.</returns>
        public static GenericPlusDiscoveryConfig Deserialize(string xml)
        {
            // The public Guid properties are XmlIgnore; they are filled only through the string
            // shadow properties.
            return Serialization.SerializationHelper.Deserialize<GenericPlusDiscoveryConfig>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>The serialized XML string.</returns>
        public string Serialize()
        {
            return Serialization.SerializationHelper.SerializeToCompactXml(this, typeof(GenericPlusDiscoveryConfig));
        }

        #endregion
    }
}
