/*
 * Describes Lantedor cameras to the archiver. Every instance carries one fixed Guid. ToOmnicastXml
 * reads SpecificSettings through XmlLantedorExtensionConfiguration.Deserialize, which yields
 * defaults for empty or unparsable text. It emits an HTTPS flag, discovery, credential, retry and
 * timeout entries, then the base class entries.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// Hardware extension extension for Lantedor based camera
    /// </summary>
    [DataContract]
    public class LantedorExtension : ExtensionBase
    {
        /// <summary>
        /// Fixed identity for this camera type, copied into OmnicastGuid by the constructor and
        /// exposed by ExtensionId.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{48D74168-513C-485e-A720-7057BA5B9D9D}");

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
                return OmnicastExtensionType.Lantedor;
            }
        }

        public LantedorExtension()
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

            // When the settings are blank or malformed, the defaults are TransactionTimeout 15,
            // UnicastPeriod 1, UseHttps false and null credentials.
            var config = XmlLantedorExtensionConfiguration.Deserialize(SpecificSettings);

            // Converts the flag to "1" or "0"; with default settings this writes "0".
            AddValue(xml, "UseHttps", config.UseHttps ? "1" : "0", 0, indentStr);
            AddValue(xml, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            // The fourth argument is 1 only for the password and username entries.
            AddValue(xml, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(xml, "Username", config.DefaultUsername, 1, indentStr);
            AddValue(xml, "DiscoveryPort", "0", 0, indentStr);            // Deprecated
            AddValue(xml, "NbRetry", "3", 0, indentStr);
            // One TransactionTimeout feeds all three timeout entries, giving "15" each with
            // default settings.
            AddValue(xml, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            xml.Append(base.ToOmnicastXml(indentStr));

            return xml.ToString();
        }
    }
}
