namespace Lantedor.Archiver.Common.Extensions
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml.Serialization;
    using Lantedor.Serialization;

    /// <summary>
    /// Vivotek Extension
    /// </summary>
    [DataContract]
    public class VivotekExtension : ExtensionBase
    {
        #region Static Methods

        /// <summary>
        /// Fixed identity of the Vivotek extension; changing it breaks matching with stored
        /// configurations.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{E3ECFACD-446E-4280-8103-C8126CE47DFF}");

        /// <summary>
        /// Extension GUID
        /// </summary>
        public static Guid ExtensionId
        {
            get
            {
                return VivotekExtension.ExtensionGuid;
            }
        }
        #endregion

        /// <summary>
        /// Gets the extension type.
        /// </summary>
        public override OmnicastExtensionType ExtensionType
        {
            get
            {
                return OmnicastExtensionType.Vivotek;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VivotekExtension()
        {
            // Every Vivotek instance reports this same GUID.
            this.OmnicastGuid = VivotekExtension.ExtensionGuid;
        }

        /// <summary>
        /// To OmnicastXML
        /// </summary>
        /// <returns>Xml</returns>
        public override string ToOmnicastXml(string indentStr)
        {
            StringBuilder builder = new StringBuilder();

            // Format specific settings
            XmlVivotekExtensionConfiguration config = XmlVivotekExtensionConfiguration.Deserialize(this.SpecificSettings);

            // Vivotek values come first and the base class output is appended after them.
            AddValue(builder, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            // Credentials pass 1 where the other values pass 0, so they are written in a different
            // form.
            AddValue(builder, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(builder, "Username", config.DefaultUsername, 1, indentStr);
            // The discovery port is always written as zero for Vivotek.
            AddValue(builder, "DiscoveryPort", "0", 0, indentStr);
            AddValue(builder, "NbRetry", "3", 0, indentStr);

            // One transaction timeout fills all three timeout slots.
            AddValue(builder, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(builder, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(builder, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            builder.Append(base.ToOmnicastXml(indentStr));

            return builder.ToString();
        }
    }

    /// <summary>
    /// Format specific parameters for the Vivotek Zero-config discovery extension for module 'Vivotek'
    /// </summary>
    [Serializable]
    [XmlRoot("XmlVivotekExtensionConfiguration")]
    public sealed class XmlVivotekExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        #region Properties

        /// <summary>
        /// Common socket timeout when sending a request on the tcp channel
        /// </summary>
        [XmlElement("TransactionTimeout")]
        public int TransactionTimeout { get; set; }

        /// <summary>
        /// Default password
        /// </summary>
        [XmlElement("DefaultPassword")]
        public string DefaultPassword { get; set; }

        /// <summary>
        /// Default username
        /// </summary>
        [XmlElement("DefaultUsername")]
        public string DefaultUsername { get; set; }

        /// <summary>
        /// Unicast period in seconds.
        /// </summary>
        [XmlElement("UnicastPeriod")]
        public int UnicastPeriod { get; set; }
        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        public XmlVivotekExtensionConfiguration()
        {
            // Defaults used for a new configuration and for missing or unreadable settings; the
            // timeout is 10 here, against 35 for Sony.
            this.TransactionTimeout = 10;
            this.UnicastPeriod = 1;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>Class instance in XML</returns>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlVivotekExtensionConfiguration));
        }

        /// <summary>
        /// Deserializes the settings from an XML string to an instance of XmlVivotekExtensionConfiguration.
        /// </summary>
        /// <param name="sXml">The class instance in XML.</param>
        /// <returns>A XmlVivotekExtensionConfiguration instance.</returns>
        public static XmlVivotekExtensionConfiguration Deserialize(string sXml)
        {
            // Null or empty input returns the defaults.
            if (!string.IsNullOrEmpty(sXml))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(XmlVivotekExtensionConfiguration));
                // Any parse failure is swallowed and the defaults are returned.
                try
                {
                    using (StringReader reader = new StringReader(sXml))
                    {
                        return serializer.Deserialize(reader) as XmlVivotekExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }

            // Return a defaulted configuration
            return new XmlVivotekExtensionConfiguration();
        }
        #endregion
    }
}
