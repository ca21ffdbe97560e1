/*
 * Describes OPTELECOM cameras to the archiver. Instances share a fixed Guid. ToOmnicastXml parses
 * SpecificSettings with XmlOptelecomExtensionConfiguration.Deserialize, which substitutes a
 * default configuration when the text is empty or cannot be deserialized. It writes the HTTPS
 * flag, discovery, credential, retry and timeout entries, and finishes with the base class output.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// Hardware extension extension for OPTELECOM based camera
    /// </summary>
    [DataContract]
    public class OptelecomExtension : ExtensionBase
    {
        /// <summary>
        /// Identity common to all instances; the constructor stores it in OmnicastGuid, and
        /// ExtensionId returns it.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{5152E215-E6D0-4ca2-86B1-06788A88A8CF}");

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
                return OmnicastExtensionType.OpteleCOM;
            }
        }

        public OptelecomExtension()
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

            // Blank or unreadable settings produce the defaults: TransactionTimeout 15,
            // UnicastPeriod 1, UseHttps false and unset credentials.
            var config = XmlOptelecomExtensionConfiguration.Deserialize(SpecificSettings);

            // The flag is written as a digit: true becomes "1" and false becomes "0".
            AddValue(xml, "UseHttps", config.UseHttps ? "1" : "0", 0, indentStr);
            AddValue(xml, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            // Both credential entries pass 1 where every other entry passes 0.
            AddValue(xml, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(xml, "Username", config.DefaultUsername, 1, indentStr);
            AddValue(xml, "DiscoveryPort", "0", 0, indentStr);            // Deprecated
            AddValue(xml, "NbRetry", "3", 0, indentStr);
            // Each of the three timeout entries repeats the same TransactionTimeout, for example
            // "15" three times with defaults.
            AddValue(xml, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            xml.Append(base.ToOmnicastXml(indentStr));

            return xml.ToString();
        }
    }
}
