/*
 * Describes IQEye cameras to the archiver. An instance is tagged with a fixed Guid, and
 * ToOmnicastXml converts SpecificSettings into entries through
 * XmlIQEyeExtensionConfiguration.Deserialize. That method substitutes a default configuration when
 * the text is null, empty or malformed. The base class output is appended after the camera's own
 * entries.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// Hardware extension extension for IQEye based camera
    /// </summary>
    [DataContract]
    public class IQEyeExtension : ExtensionBase
    {
        /// <summary>
        /// Shared identity for every IQEye instance, assigned to OmnicastGuid in the constructor
        /// and exposed by ExtensionId.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{C5143F81-C350-4ebe-B9BE-D5865D95497C}");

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
                return OmnicastExtensionType.IQEye;
            }
        }

        public IQEyeExtension()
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
            // With no usable settings, the defaults apply: TransactionTimeout 10 (lower than the
            // generic 15), UnicastPeriod 1, and unset credentials.
            var config = XmlIQEyeExtensionConfiguration.Deserialize(SpecificSettings);

            AddValue(xml, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            // The credentials get 1 as the fourth argument, unlike the numeric entries.
            AddValue(xml, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(xml, "Username", config.DefaultUsername, 1, indentStr);
            AddValue(xml, "DiscoveryPort", "0", 0, indentStr);            // Deprecated
            AddValue(xml, "NbRetry", "3", 0, indentStr);
            // The same TransactionTimeout is written three times; with defaults, each entry is
            // "10".
            AddValue(xml, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            xml.Append(base.ToOmnicastXml(indentStr));

            return xml.ToString();
        }
    }
}
