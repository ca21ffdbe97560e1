namespace Lantedor.Archiver.Common.Extensions
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml.Serialization;
    using Lantedor.Serialization;
    using System.Net;

    /// <summary>
    /// Verint Extension
    /// </summary>
    [DataContract]
    public class VerintExtension : ExtensionBase
    {
        #region Constants

        /// <summary>
        /// The SSL certificate filename of Verint NVS firmware 5.90 (build 269)
        /// </summary>
        private const string VerintSSLCertificateFilename = @"cacert-Build269.pem";

        #endregion

        #region Static Stuff

        /// <summary>
        /// Fixed identity of the Verint extension; it must stay stable across stored
        /// configurations.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{F8FCF49E-2D7A-4cf7-8315-1F133AC8AB02}");

        /// <summary>
        /// Extension GUID
        /// </summary>
        public static Guid ExtensionId
        {
            get
            {
                return VerintExtension.ExtensionGuid;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating if this extension can be present several times in an instance.
        /// </summary>
        public override bool CanHaveMultipleInstance
        {
            get
            {
                // Verint may appear more than once in an instance, one entry per discovery port,
                // for example.
                return true;
            }
        }

        /// <summary>
        /// Gets the discovery port.
        /// </summary>
        /// <value>The discovery port.</value>
        public override int DiscoveryPort
        {
            get
            {
                // The discovery and command ports must be the same for Verint devices
                XmlVerintExtensionConfiguration config = XmlVerintExtensionConfiguration.Deserialize(this.SpecificSettings);
                // The port is read again from the stored settings on every access, so it follows
                // any change to those settings.
                return config.VsipPort;
            }
        }

        /// <summary>
        /// Gets the extension type.
        /// </summary>
        public override OmnicastExtensionType ExtensionType
        {
            get
            {
                return OmnicastExtensionType.Verint;
            }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public VerintExtension(int discoveryPort)
        {
            // The given port is stored only in the serialized settings; nothing else keeps a copy
            // of it.
            XmlVerintExtensionConfiguration vsipConfig = new XmlVerintExtensionConfiguration(discoveryPort);
            this.SpecificSettings = vsipConfig.Serialize();
        }

        /// <summary>
        /// To OmnicastXML
        /// </summary>
        /// <returns>Xml</returns>
        public override string ToOmnicastXml(string indentStr)
        {
            StringBuilder builder = new StringBuilder();

            // Format specific settings
            XmlVerintExtensionConfiguration config = XmlVerintExtensionConfiguration.Deserialize(this.SpecificSettings);

            // Broadcast and multicast settings are each written as a period plus an enabled flag,
            // "1" or "0".
            AddValue(builder, "DiscoveryBroadcastTimeout", config.BroadcastPeriod.ToString(), 0, indentStr);
            AddValue(builder, "DiscoveryBroadcastEnabled", config.UseBroadcast ? "1" : "0", 0, indentStr);
            AddValue(builder, "DiscoveryMulticastTimeout", config.MulticastPeriod.ToString(), 0, indentStr);
            AddValue(builder, "DiscoveryMulticastEnabled", config.UseMulticast ? "1" : "0", 0, indentStr);

            IPAddress ipAddress;
            // An address that does not parse is skipped, and the multicast address element is left
            // out entirely.
            if (IPAddress.TryParse(config.IpAddress, out ipAddress))
            {
                AddValue(builder, "DiscoveryMulticastIpAddress", BitConverter.ToInt32(ipAddress.GetAddressBytes().Reverse().ToArray(), 0).ToString(), 0, indentStr);
            }

            AddValue(builder, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            // Discovery and command ports are both taken from the same VSIP port.
            AddValue(builder, "DiscoveryPort", config.VsipPort.ToString(), 0, indentStr);
            AddValue(builder, "CommandPort", config.VsipPort.ToString(), 0, indentStr);
            // The flag is written as "1" or "0" under a different element name than the stored
            // property.
            AddValue(builder, "ShowSecondEncoder", config.ShowStreamsAsSeperateCameras ? "1" : "0", 0, indentStr);
            AddValue(builder, "NbRetry", "3", 0, indentStr);
            // One transaction timeout fills all three timeout slots.
            AddValue(builder, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(builder, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(builder, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(builder, "SSLEnable", config.SslEnforce ? "1" : "0", 0, indentStr);
            AddValue(builder, "SSLPasskey", config.SslPassword, 0, indentStr);
            // The certificate file is expected beside the application executable, resolved from
            // the startup folder at write time.
            AddValue(builder, "SSLCAFilename", Path.Combine(System.Windows.Forms.Application.StartupPath, VerintSSLCertificateFilename), 0, indentStr);

            // Verint values come first and the base class output is appended after them.
            builder.Append(base.ToOmnicastXml(indentStr));

            return builder.ToString();
        }
    }

    /// <summary>
    /// Format specific parameters for the Verint Zero-config discovery extension for module 'Verint'
    /// </summary>
    [Serializable]
    [XmlRoot("XmlVerintExtensionConfiguration")]
    public sealed class XmlVerintExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        /// <summary>
        /// Common socket timeout when sending a request on the tcp channel
        /// </summary>
        [XmlElement("TransactionTimeout")]
        public int TransactionTimeout { get; set; }

        /// <summary>
        /// VSIP port for broadcast and unicast requests.
        /// </summary>
        [XmlElement("VsipPort")]
        public int VsipPort { get; set; }

        #region Properties

        /// <summary>
        /// Vsip discovery port
        /// </summary>
        [XmlElement("DiscoveryPort")]
        public override int DiscoveryPort
        {
            get
            {
                // The DiscoveryPort element is an alias of VsipPort, so setting either one changes
                // both.
                return this.VsipPort;
            }
            set
            {
                this.VsipPort = value;
            }
        }

        /// <summary>
        /// Unicast period in seconds.
        /// </summary>
        [XmlElement("UnicastPeriod")]
        public int UnicastPeriod { get; set; }

        /// <summary>
        /// Should Multicast be used
        /// </summary>
        [XmlElement("UseMulticast")]
        public bool UseMulticast { get; set; }

        /// <summary>
        /// Multicast period in seconds
        /// </summary>
        [XmlElement("MulticastPeriod")]
        public int MulticastPeriod { get; set; }

        /// <summary>
        /// Multicast IP Address
        /// </summary>
        [XmlElement("IpAddress")]
        public string IpAddress { get; set; }

        /// <summary>
        /// Should broadcast be used
        /// </summary>
        [XmlElement("UseBroadcast")]
        public bool UseBroadcast { get; set; }

        /// <summary>
        /// Broadcast period in seconds
        /// </summary>
        [XmlElement("BroadcastPeriod")]
        public int BroadcastPeriod { get; set; }

        /// <summary>
        /// If set the decoder child will be created as a mainstream and secondstremam camera
        /// </summary>
        [XmlElement("ShowStreamsAsSeperateCameras")]
        public bool ShowStreamsAsSeperateCameras { get; set; }

        /// <summary>
        /// Represents the password used when SSL is enabled
        /// </summary>
        [XmlElement("SslPassword")]
        public string SslPassword { get; set; }

        /// <summary>
        /// Represents if we want to enforce SSL.
        /// </summary>
        [XmlElement("SslEnforce")]
        public bool SslEnforce { get; set; }

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        public XmlVerintExtensionConfiguration()
        {
            // Defaults used for a new configuration and for missing or unreadable settings.
            this.VsipPort = 5510;
            this.TransactionTimeout = 5;
            this.UnicastPeriod = 1;
            this.UseBroadcast = true;
            this.BroadcastPeriod = 1;
            this.UseMulticast = true;
            this.MulticastPeriod = 1;
            this.IpAddress = "224.16.32.1";
            this.SslEnforce = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public XmlVerintExtensionConfiguration(int discoveryPort)
        {
            // Same defaults as the parameterless constructor except the port; the two must be kept
            // in step by hand.
            this.VsipPort = discoveryPort;
            this.TransactionTimeout = 5;
            this.UnicastPeriod = 1;
            this.UseBroadcast = true;
            this.BroadcastPeriod = 1;
            this.UseMulticast = true;
            this.MulticastPeriod = 1;
            this.IpAddress = "224.16.32.1";
            this.SslEnforce = false;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>Class instance in XML.</returns>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlVerintExtensionConfiguration));
        }

        /// <summary>
        /// Deserializes the XML string to a Verint Extension configuration.
        /// </summary>
        /// <param name="sXml">The class in XML string.</param>
        /// <returns>A XmlVerintExtensionConfiguration instance.</returns>
        public static XmlVerintExtensionConfiguration Deserialize(string sXml)
        {
            // Null or empty input returns the defaults, which use port 5510, not the port the
            // extension was built with.
            if (!string.IsNullOrEmpty(sXml))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(XmlVerintExtensionConfiguration));
                try
                {
                    using (StringReader reader = new StringReader(sXml))
                    {
                        return serializer.Deserialize(reader) as XmlVerintExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }

            // Return a defaulted configuration
            return new XmlVerintExtensionConfiguration();
        }
        #endregion
    }
}
