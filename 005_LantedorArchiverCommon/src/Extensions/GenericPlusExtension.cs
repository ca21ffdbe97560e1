/*
 * Describes generic plus cameras to the archiver. Each instance carries a fixed Guid.
 * ToOmnicastXml parses SpecificSettings through XmlGenericPlusExtensionConfiguration.Deserialize,
 * which falls back to defaults on empty or unreadable text. It then writes an HTTPS flag,
 * discovery, credential, retry and timeout entries, and appends the base class output.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// Hardware extension for generic plus cameras
    /// </summary>
    [DataContract]
    public class GenericPlusExtension : ExtensionBase
    {
        /// <summary>
        /// Constant identity for this camera type: the constructor assigns it to OmnicastGuid, and
        /// ExtensionId returns it.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{79462BC6-CE72-4d3d-99C0-B9619740199F}");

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
                return OmnicastExtensionType.GenericPlus;
            }
        }

        public GenericPlusExtension()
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

            // If the settings are missing or fail to parse, the result is TransactionTimeout 15,
            // UnicastPeriod 1, UseHttps false and null credentials.
            var config = XmlGenericPlusExtensionConfiguration.Deserialize(SpecificSettings);

            // The boolean is written as a digit, so the default UseHttps of false is emitted as
            // "0" and true as "1".
            AddValue(xml, "UseHttps", config.UseHttps ? "1" : "0", 0, indentStr);
            AddValue(xml, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            // Only the two credential entries use 1 as the fourth argument; the others use 0.
            AddValue(xml, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(xml, "Username", config.DefaultUsername, 1, indentStr);
            AddValue(xml, "DiscoveryPort", "0", 0, indentStr);            // Deprecated
            AddValue(xml, "NbRetry", "3", 0, indentStr);
            // Timeout1, Timeout2 and Timeout3 all repeat the single TransactionTimeout value.
            AddValue(xml, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            xml.Append(base.ToOmnicastXml(indentStr));

            return xml.ToString();
        }
    }
}
