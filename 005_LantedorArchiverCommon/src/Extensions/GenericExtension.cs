/*
 * Describes generic cameras to the archiver. Each instance is stamped with a fixed Guid, and
 * ToOmnicastXml turns the stored SpecificSettings text into named configuration entries, followed
 * by whatever the base class emits. The settings are parsed by
 * XmlGenericExtensionConfiguration.Deserialize, which returns a default configuration when the
 * input is empty or cannot be read.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// Hardware extension for generic cameras
    /// </summary>
    [DataContract]
    public class GenericExtension : ExtensionBase
    {
        /// <summary>
        /// One identity shared by every instance: the constructor copies it into OmnicastGuid, and
        /// ExtensionId exposes it.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{3FCFDC49-2D74-47e1-A5C8-54F8431E79CF}");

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
                return OmnicastExtensionType.Generic;
            }
        }

        public GenericExtension()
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

            // Empty or malformed SpecificSettings give the defaults: TransactionTimeout 15,
            // UnicastPeriod 1 and null credentials.
            var config = XmlGenericExtensionConfiguration.Deserialize(SpecificSettings);

            AddValue(xml, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            // The password and username entries are the only ones passed 1 rather than 0 as the
            // fourth argument.
            AddValue(xml, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(xml, "Username", config.DefaultUsername, 1, indentStr);
            AddValue(xml, "DiscoveryPort", "0", 0, indentStr);            // Deprecated
            AddValue(xml, "NbRetry", "3", 0, indentStr);
            // All three timeouts get the same TransactionTimeout value, so with default settings
            // each one is written as "15".
            AddValue(xml, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(xml, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            // The base class entries come after the unit-specific ones.
            xml.Append(base.ToOmnicastXml(indentStr));

            return xml.ToString();
        }
    }
}
