/*
 * Describes Panasonic cameras to the archiver. Instances share a fixed Guid. ToOmnicastXml parses
 * SpecificSettings through XmlPanasonicExtensionConfiguration.Deserialize, with defaults on empty
 * or malformed text. Besides the usual discovery, credential, retry and timeout entries, it writes
 * a TCP notification port and a slot number that depends on whether this archiver is primary, then
 * appends the base class output.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// Hardware extension extension for Panasonic based camera
    /// </summary>
    [DataContract]
    public class PanasonicExtension : ExtensionBase
    {
        /// <summary>
        /// Constant identity for Panasonic units, assigned to OmnicastGuid in the constructor and
        /// exposed by ExtensionId.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{72A434B9-1816-4f8a-B8E5-B388D7A9E510}");

        /// <summary>
        /// Gets the extension id.
        /// </summary>
        public static Guid ExtensionId
        {
            get { return ExtensionGuid; }
        }

        /// <summary>
        /// Gets the type of the extension.
        /// </summary>
        public override OmnicastExtensionType ExtensionType
        {
            get
            {
                return OmnicastExtensionType.Panasonic;
            }
        }

        /// <summary>
        /// Always true. The XML below includes a slot value taken from IsPrimaryArchiver, so that
        /// output differs between a primary and a secondary archiver.
        /// </summary>
        public override bool RestartOnPrimaryChange
        {
            get
            {
                return true;
            }
        }

        public PanasonicExtension()
        {
            OmnicastGuid = ExtensionGuid;
        }

        /// <summary>
        /// To the omnicast XML.
        /// </summary>
        /// <param name="indentStr">The indent STR.</param>
        /// <returns></returns>
        public override string ToOmnicastXml(string indentStr)
        {
            var xml = new StringBuilder();

            // Without usable settings, the defaults are TcpPort 1818, TransactionTimeout 10,
            // UnicastPeriod 1, UseHttps false and null credentials.
            var config = XmlPanasonicExtensionConfiguration.Deserialize(SpecificSettings);

            AddValue(xml, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            AddValue(xml, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(xml, "Username", config.DefaultUsername, 1, indentStr);
            AddValue(xml, "DiscoveryPort", "0", 0, indentStr);            // Deprecated
            // Unlike the other camera types, the HTTPS flag here is written after DiscoveryPort;
            // it is still emitted as "1" or "0".
            AddValue(xml, "UseHttps", config.UseHttps ? "1" : "0", 0, indentStr);
            // With default settings, this writes "1818".
            AddValue(xml, "TcpNotificationPort", config.TcpPort.ToString(), 0, indentStr);
            // The primary archiver writes slot "1" and any other archiver writes "2", on the same
            // notification port.
            AddValue(xml, "TcpNotificationSlot", IsPrimaryArchiver ? "1" : "2", 0, indentStr);
            AddValue(xml, "NbRetry", "3", 0, indentStr);
            // All three timeouts share TransactionTimeout, so each is "10" by default.
            AddValue(xml, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            xml.Append(base.ToOmnicastXml(indentStr));

            return xml.ToString();
        }
    }
}
