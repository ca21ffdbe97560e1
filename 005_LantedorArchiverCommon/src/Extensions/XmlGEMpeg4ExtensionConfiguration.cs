using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// Helper class for GeMpeg4 hardware extension
    /// </summary>
    [Serializable]
    [XmlRoot("XmlGeMpeg4ExtensionConfiguration")]
    public sealed class XmlGeMpeg4ExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        /// <summary>
        /// The transaction timeout
        /// </summary>
        [XmlElement("TransactionTimeout")]
        public int TransactionTimeout { get; set; }

        /// <summary>
        /// The conmmand port
        /// </summary>
        /// <value>The conmmand port.</value>
        [XmlElement("CommandPort")]
        public int CommandPort { get; set; }

        /// <summary>
        /// The discovery port
        /// </summary>
        /// <value>The discovery port.</value>
        [XmlElement("DiscoveryPort")]
        public override int DiscoveryPort { get; set; }

        /// <summary>
        /// The unicast period
        /// </summary>
        [XmlElement("UnicastPeriod")]
        public int UnicastPeriod { get; set; }

        /// <summary>
        /// Whether broadcast messages are used.
        /// </summary>
        [XmlElement("UseBroadcast")]
        public bool UseBroadcast { get; set; }

        /// <summary>
        /// The broadcast period
        /// </summary>
        [XmlElement("BroadcastPeriod")]
        public int BroadcastPeriod { get; set; }

        /// <summary>
        /// The Default password for the unit
        /// </summary>
        [XmlElement("DefaultPassword")]
        public string DefaultPassword { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="XmlGeMpeg4ExtensionConfiguration"/> class.
        /// </summary>
        public XmlGeMpeg4ExtensionConfiguration()
        {
            // These defaults stand when an element is missing from the stored XML, since
            // XmlSerializer runs this constructor before it reads the elements; changing them
            // changes what older settings without that element resolve to.
            CommandPort = 1024;
            DiscoveryPort = 8092;
            TransactionTimeout = 5;
            UnicastPeriod = 1;
            UseBroadcast = true;
            BroadcastPeriod = 1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlGeMpeg4ExtensionConfiguration"/> class
        /// with the specified discovery port.
        /// </summary>
        /// <param name="discoveryPort">The discovery port.</param>
        public XmlGeMpeg4ExtensionConfiguration(int discoveryPort)
        {
            // Keep these defaults in step with the parameterless constructor; only the discovery
            // port differs between the two.
            CommandPort = 1024;
            DiscoveryPort = discoveryPort;
            TransactionTimeout = 5;
            UnicastPeriod = 1;
            UseBroadcast = true;
            BroadcastPeriod = 1;
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public string Serialize()
        {
            // The element names from the XmlElement attributes form the stored format, so renaming
            // one leaves older saved values unread and the default is used instead.
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlGeMpeg4ExtensionConfiguration));
        }

        /// <summary>
        /// Deserializes the specified S XML.
        /// </summary>
        /// <param name="sXml">The S XML.</param>
        public static XmlGeMpeg4ExtensionConfiguration Deserialize(string sXml)
        {
            // Null, empty, malformed or wrongly rooted XML all end at the default instance below,
            // so callers always get a non-null configuration.
            if (!string.IsNullOrEmpty(sXml))
            {
                var serializer = new XmlSerializer(typeof(XmlGeMpeg4ExtensionConfiguration));
                try
                {
                    using (var textReader = new StringReader(sXml))
                    {
                        // Elements absent from the XML keep the constructor defaults rather than
                        // becoming zero or false.
                        return serializer.Deserialize(textReader) as XmlGeMpeg4ExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            // The same defaults are returned whether the input was empty or failed to parse, so a
            // parse failure cannot be told apart from having no settings.
            return new XmlGeMpeg4ExtensionConfiguration();
        }
    }
}
