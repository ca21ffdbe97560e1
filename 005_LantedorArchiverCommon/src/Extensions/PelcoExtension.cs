/*
 * Describes Pelco cameras to the archiver. Every instance carries one fixed Guid. ToOmnicastXml
 * converts SpecificSettings into entries using XmlPelcoExtensionConfiguration.Deserialize, which
 * returns a default configuration for null, empty or malformed text. The camera's entries are
 * written first and the base class entries last.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// Hardware extension extension for Pelco based camera
    /// </summary>
    [DataContract]
    public class PelcoExtension : ExtensionBase
    {
        /// <summary>
        /// Identity shared by all Pelco instances, copied into OmnicastGuid by the constructor and
        /// returned by ExtensionId.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{6F6954F7-D629-4d28-9C8E-4BBFE329DA32}");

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
                return OmnicastExtensionType.Pelco;
            }
        }

        public PelcoExtension()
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

            // Missing or bad settings fall back to TransactionTimeout 35, the highest default
            // among these camera types, along with UnicastPeriod 1 and null credentials.
            var config = XmlPelcoExtensionConfiguration.Deserialize(SpecificSettings);

            AddValue(xml, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            // The credential entries are the only ones that pass 1 as the fourth argument.
            AddValue(xml, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(xml, "Username", config.DefaultUsername, 1, indentStr);
            AddValue(xml, "DiscoveryPort", "0", 0, indentStr);            // Deprecated
            AddValue(xml, "NbRetry", "3", 0, indentStr);
            // The three timeout entries all repeat TransactionTimeout, giving "35" each when the
            // defaults apply.
            AddValue(xml, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            xml.Append(base.ToOmnicastXml(indentStr));

            return xml.ToString();
        }
    }
}
