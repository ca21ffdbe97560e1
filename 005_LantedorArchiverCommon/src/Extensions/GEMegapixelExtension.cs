#region Assembly references

using System;
using System.Runtime.Serialization;
using System.Text;

#endregion

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// This class contains the settings of the GeMegapixel extension.
    /// </summary>
    [DataContract]
    public class GEMegapixelExtension : ExtensionBase
    {
        /// <summary>
        /// Gets extension GUID.
        /// </summary>
        public static Guid ExtensionId { get { return ExtensionGuid; } }

        /// <summary>
        /// Gets the type of extension.
        /// </summary>
        public override OmnicastExtensionType ExtensionType
        {
            // Single-instance type, so only one of these is kept per list.
            get { return OmnicastExtensionType.GEMegapixel; }
        }

        /// <summary>
        /// Creates a new instance of the GEMegapixelExtension class.
        /// </summary>
        public GEMegapixelExtension()
        {
            // Sets OmnicastGuid so that Guid lookups and ChangedExtensions can find this instance.
            OmnicastGuid = ExtensionGuid;
        }

        /// <summary>
        /// Gets the XML representation of the object.
        /// </summary>
        /// <param name="indentStr">Prefix for identation.</param>
        /// <returns>XML string representation.</returns>
        public override string ToOmnicastXml(string indentStr)
        {
            StringBuilder result = new StringBuilder();
            // Empty or bad settings give defaults: timeout 15, unicast 1, null credentials.
            XmlGeMegapixelExtensionConfiguration geMegapixelCustomData = XmlGeMegapixelExtensionConfiguration.Deserialize(SpecificSettings);

            AddValue(result, "DiscoveryUnicastTimeout", geMegapixelCustomData.UnicastPeriod.ToString(), 0, indentStr);
            AddValue(result, "Password", geMegapixelCustomData.DefaultPassword, 1, indentStr);
            AddValue(result, "Username", geMegapixelCustomData.DefaultUsername, 1, indentStr);
            // No discovery port is configured for this type, so 0 is always written.
            AddValue(result, "DiscoveryPort", "0", 0, indentStr);

            // Fixed 3 retries, all using the same timeout.
            AddValue(result, "NbRetry", "3", 0, indentStr);
            AddValue(result, "Timeout1", geMegapixelCustomData.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(result, "Timeout2", geMegapixelCustomData.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(result, "Timeout3", geMegapixelCustomData.TransactionTimeout.ToString(), 0, indentStr);

            result.Append(base.ToOmnicastXml(indentStr));
            return result.ToString();
        }

        #region private data
        private static readonly Guid ExtensionGuid = new Guid("{63D04A6C-16A5-499f-A92F-91A71964CA5B}");

        #endregion
    }
}
