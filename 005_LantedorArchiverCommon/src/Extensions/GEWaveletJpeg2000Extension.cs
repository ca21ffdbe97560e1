using System;
using System.Runtime.Serialization;
using System.Text;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// Hardware extension extension for GEWaveletJpeg2000 based camera.
    /// </summary>
    [DataContract]
    public class GEWaveletJpeg2000Extension : ExtensionBase
    {
        /// <summary>
        /// The extension identifier.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{D4DF0AE0-327B-4f25-BBBE-DC3911BA5937}");

        /// <summary>
        /// The firmware upgrade engine for GE Mpre Devices
        /// </summary>
        private static readonly Guid FirmwareUpgradeEngineGuid = new Guid("{BB08CF6D-8938-4A54-9EDD-98F2033B33B6}");

        /// <summary>
        /// Gets the extension id.
        /// </summary>
        /// <value>The extension id.</value>
        public static Guid ExtensionId
        {
            get { return ExtensionGuid; }
        }

        /// <summary>
        /// Gets the type of the extension.
        /// </summary>
        /// <value>The type of the extension.</value>
        public override OmnicastExtensionType ExtensionType
        {
            get
            {
                return OmnicastExtensionType.GEDVMRE;
            }
        }

        /// <summary>
        /// Gets the id of the firmware upgrade engine.
        /// </summary>
        /// <value>The firmware upgrade id.</value>
        public static Guid FirmwareUpgradeId
        {
            get { return FirmwareUpgradeEngineGuid; }
        }

        public GEWaveletJpeg2000Extension()
        {
            // OmnicastGuid must carry the extension id, because it links stored units to this
            // class.
            OmnicastGuid = ExtensionGuid;
        }

        /// <summary>
        /// Converts to omnicastxml.
        /// </summary>
        /// <param name="indentStr">The indent STR.</param>
        /// <returns></returns>
        public override string ToOmnicastXml(string indentStr)
        {
            var xml = new StringBuilder();

            // Empty or unreadable settings produce the defaults: command port 1024, unicast period
            // 1 and timeout 5.
            var config = XmlGEWaveletJpeg2000Extensionconfiguration.Deserialize(SpecificSettings);

            // This vendor sends a command port and no username, unlike the other extensions.
            AddValue(xml, "CommandPort", config.CommandPort.ToString(), 0, indentStr);
            AddValue(xml, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            AddValue(xml, "Password", config.DefaultPassword, 1, indentStr);
            // Always zero, whatever is stored.
            AddValue(xml, "DiscoveryPort", "0", 0, indentStr);            // Deprecated
            AddValue(xml, "NbRetry", "3", 0, indentStr);
            // The timeout fills three slots; the default of 5 gives 5 in each.
            AddValue(xml, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            // The base output is appended last, after the vendor-specific values.
            xml.Append(base.ToOmnicastXml(indentStr));

            return xml.ToString();
        }
    }
}
