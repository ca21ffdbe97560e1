namespace Lantedor.Archiver.Common.Extensions
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml.Serialization;
    using Lantedor.Serialization;

    /// <summary>
    /// Sony Extension
    /// </summary>
    [DataContract]
    public class SonyExtension : ExtensionBase
    {
        #region Static Methods

        /// <summary>
        /// Fixed identity of the Sony extension; changing it breaks matching with configurations
        /// already stored under this value.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{759B7E57-F7C8-4fe3-90C9-CCF527BB8AF9}");

        /// <summary>
        /// Extension GUID
        /// </summary>
        public static Guid ExtensionId
        {
            get
            {
                return SonyExtension.ExtensionGuid;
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
                return OmnicastExtensionType.Sony;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SonyExtension()
        {
            // The base extension carries this GUID, so every Sony instance reports the same
            // identity.
            this.OmnicastGuid = SonyExtension.ExtensionGuid;
        }

        /// <summary>
        /// To OmnicastXML
        /// </summary>
        /// <returns>Xml</returns>
        public override string ToOmnicastXml(string indentStr)
        {
            // Sony-specific values are written first and the base class output is appended after
            // them.
            StringBuilder builder = new StringBuilder();

            // Format specific settings
            XmlSonyExtensionConfiguration config = XmlSonyExtensionConfiguration.Deserialize(this.SpecificSettings);

            // Booleans are written as "1" or "0", not as true or false.
            AddValue(builder, "UseHttps", config.UseHttps ? "1" : "0", 0, indentStr);

            AddValue(builder, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            // Credentials pass 1 where the other values pass 0, so they are written in a different
            // form from the plain values.
            AddValue(builder, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(builder, "Username", config.DefaultUsername, 1, indentStr);
            // The discovery port is always written as zero for Sony; no stored port is used.
            AddValue(builder, "DiscoveryPort", "0", 0, indentStr);
            // The retry count is fixed at three and cannot be configured.
            AddValue(builder, "NbRetry", "3", 0, indentStr);

            // One stored timeout feeds all three timeout slots, so they always carry the same
            // value.
            AddValue(builder, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(builder, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(builder, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            builder.Append(base.ToOmnicastXml(indentStr));

            return builder.ToString();
        }
    }

    /// <summary>
    /// Format specific parameters for the Sony Zero-config discovery extension for module 'Sony'
    /// </summary>
    [Serializable]
    [XmlRoot("XmlSonyExtensionConfiguration")]
    public sealed class XmlSonyExtensionConfiguration : XmlVideoUnitExtensionConfiguration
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

        /// <summary>
        /// Use HTTPS instead of HTTP to communicate with devices
        /// </summary>
        [XmlElement("UseHttps")]
        public bool UseHttps { get; set; }
        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        public XmlSonyExtensionConfiguration()
        {
            // Defaults used for a new configuration and whenever stored settings are empty or
            // cannot be read.
            this.TransactionTimeout = 35;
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
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlSonyExtensionConfiguration));
        }

        /// <summary>
        /// Deserializes the settings from an XML string to an instance of XmlSonyExtensionConfiguration.
        /// </summary>
        /// <param name="sXml">The class instance in XML.</param>
        /// <returns>A XmlSonyExtensionConfiguration instance.</returns>
        public static XmlSonyExtensionConfiguration Deserialize(string sXml)
        {
            // Null or empty input skips parsing and falls through to the defaults.
            if (!string.IsNullOrEmpty(sXml))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(XmlSonyExtensionConfiguration));
                // Any parse failure is swallowed, so bad XML silently yields a default
                // configuration instead of an error.
                try
                {
                    using (StringReader reader = new StringReader(sXml))
                    {
                        // The "as" cast turns a result of another type into null rather than
                        // throwing.
                        return serializer.Deserialize(reader) as XmlSonyExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }

            // Return a defaulted configuration
            return new XmlSonyExtensionConfiguration();
        }
        #endregion
    }
}
