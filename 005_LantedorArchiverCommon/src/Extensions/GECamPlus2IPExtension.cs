#region Assembly references

using System;
using System.Runtime.Serialization;
using System.Text;

#endregion

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// This class contains the settings of the GeCamPlus IP2 extension.
    /// </summary>
    [DataContract]
    public class GECamPlus2IPExtension : ExtensionBase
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
            // Not multi-instance (base default), so ExtensionList.Add accepts at most one of
            // these.
            get { return OmnicastExtensionType.GECamPlus2IP; }
        }

        /// <summary>
        /// Creates a new instance of the GECamPlus2IPExtension class.
        /// </summary>
        public GECamPlus2IPExtension()
        {
            // Sets OmnicastGuid so that ExtensionList.Find(Guid) and ChangedExtensions can match
            // this instance.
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
            // An empty or unparsable SpecificSettings produces default values, so the output
            // always contains every key.
            XmlGeCamPlus2IPExtensionConfiguration geCamPlus2CustomData = XmlGeCamPlus2IPExtensionConfiguration.Deserialize(SpecificSettings);

            AddValue(result, "DiscoveryUnicastTimeout", geCamPlus2CustomData.UnicastPeriod.ToString(), 0, indentStr);
            // Credentials use flag 1 while every numeric value uses 0; the two must not be
            // swapped.
            AddValue(result, "Password", geCamPlus2CustomData.DefaultPassword, 1, indentStr);
            AddValue(result, "Username", geCamPlus2CustomData.DefaultUsername, 1, indentStr);
            // This type has no discovery port, so 0 is always written.
            AddValue(result, "DiscoveryPort", "0", 0, indentStr);

            AddValue(result, "TcpNotificationPort", geCamPlus2CustomData.TcpPort.ToString(), 0, indentStr);
            AddValue(result, "TcpNotificationSlot", geCamPlus2CustomData.NotificationChannel.ToString(), 0, indentStr);

            // Retry count is fixed at 3; the one TransactionTimeout value is written for all three
            // attempts.
            AddValue(result, "NbRetry", "3", 0, indentStr);
            AddValue(result, "Timeout1", geCamPlus2CustomData.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(result, "Timeout2", geCamPlus2CustomData.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(result, "Timeout3", geCamPlus2CustomData.TransactionTimeout.ToString(), 0, indentStr);

            // The base class output is appended after the specific keys.
            result.Append(base.ToOmnicastXml(indentStr));
            return result.ToString();
        }

        #region private data
        private static readonly Guid ExtensionGuid = new Guid("{740F6360-BD6C-4964-A373-97209010E214}");

        #endregion
    }
}
