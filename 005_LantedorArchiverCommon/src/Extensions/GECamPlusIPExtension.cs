#region Assembly references

using System;
using System.Runtime.Serialization;
using System.Text;

#endregion

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// This class contains the settings of the GeCamPlusIP extension.
    /// </summary>
    [DataContract]
    public class GECamPlusIPExtension : ExtensionBase
    {
        /// <summary>
        /// Gets extension GUID.
        /// </summary>
        public static Guid ExtensionId { get { return ExtensionGuid; } }

        /// <summary>
        /// Gets whether the extension can be added more than one time to an extension list.
        /// </summary>
        public override bool CanHaveMultipleInstance
        {
            // Several instances may share a list as long as each uses a different nonzero
            // DiscoveryPort.
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Gets the device discovery port.
        /// </summary>
        public override int DiscoveryPort
        {
            get
            {
                // Parses SpecificSettings on every read. Unreadable settings give the
                // parameterless default port 6005, not the port passed to the constructor.
                XmlGeCamPlusIPExtensionConfiguration geXmlSettings = XmlGeCamPlusIPExtensionConfiguration.Deserialize(SpecificSettings);
                return geXmlSettings.DiscoveryPort;
            }
        }

        /// <summary>
        /// Gets the type of extension.
        /// </summary>
        public override OmnicastExtensionType ExtensionType
        {
            get { return OmnicastExtensionType.GECamPlusIP; }
        }

        /// <summary>
        /// Creates a new instance of the GECamPlusIPExtension class.
        /// </summary>
        /// <param name="discoveryPort">Port used for discovery.</param>
        public GECamPlusIPExtension(int discoveryPort)
        {
            // OmnicastGuid is not set in this constructor, unlike the single-instance extensions.
            XmlGeCamPlusIPExtensionConfiguration geXmlControl = new XmlGeCamPlusIPExtensionConfiguration(discoveryPort);
            SpecificSettings = geXmlControl.Serialize();
        }

        /// <summary>
        /// Gets the XML representation of the object.
        /// </summary>
        /// <param name="indentStr">Prefix for identation.</param>
        /// <returns>XML string representation.</returns>
        public override string ToOmnicastXml(string indentStr)
        {
            StringBuilder result = new StringBuilder();
            XmlGeCamPlusIPExtensionConfiguration geCamPlusIPCustomData = XmlGeCamPlusIPExtensionConfiguration.Deserialize(SpecificSettings);

            // UseBroadcast is written as "1" or "0" instead of the bool's text form.
            AddValue(result, "DiscoveryBroadcastTimeout", geCamPlusIPCustomData.BroadcastPeriod.ToString(), 0, indentStr);
            AddValue(result, "DiscoveryBroadcastEnabled", geCamPlusIPCustomData.UseBroadcast ? "1" : "0", 0, indentStr);
            AddValue(result, "DiscoveryUnicastTimeout", geCamPlusIPCustomData.UnicastPeriod.ToString(), 0, indentStr);
            AddValue(result, "Password", geCamPlusIPCustomData.DefaultPassword, 1, indentStr);
            AddValue(result, "Username", geCamPlusIPCustomData.DefaultUsername, 1, indentStr);

            // DiscoveryPort is written under two keys, DiscoveryPort and DiscoveryPort1;
            // DiscoveryPort2 carries the reply port.
            AddValue(result, "DiscoveryPort", geCamPlusIPCustomData.DiscoveryPort.ToString(), 0, indentStr);
            AddValue(result, "DiscoveryPort1", geCamPlusIPCustomData.DiscoveryPort.ToString(), 0, indentStr);
            AddValue(result, "DiscoveryPort2", geCamPlusIPCustomData.DiscoveryReplyPort.ToString(), 0, indentStr);

            // Fixed 3 retries, each using the same TransactionTimeout.
            AddValue(result, "NbRetry", "3", 0, indentStr);
            AddValue(result, "Timeout1", geCamPlusIPCustomData.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(result, "Timeout2", geCamPlusIPCustomData.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(result, "Timeout3", geCamPlusIPCustomData.TransactionTimeout.ToString(), 0, indentStr);

            result.Append(base.ToOmnicastXml(indentStr));
            return result.ToString();
        }

        #region private data
        private static readonly Guid ExtensionGuid = new Guid("{B0E9A6E3-83BA-443a-8DE9-9B752EDAA5EF}");

        #endregion
    }
}
