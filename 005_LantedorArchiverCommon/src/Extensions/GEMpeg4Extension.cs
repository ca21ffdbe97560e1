#region Assembly references

using System;
using System.Runtime.Serialization;
using System.Text;

#endregion

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// This class contains the settings of the GEMpeg4 extension.
    /// </summary>
    [DataContract]
    public class GEMpeg4Extension : ExtensionBase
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
            // Multiple GE instances are allowed, told apart by DiscoveryPort; port 0 is refused by
            // ExtensionList.Add.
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
                // Reparses SpecificSettings on each read, so this property costs one XML
                // deserialization per access.
                XmlGeMpeg4ExtensionConfiguration geXmlSettings = XmlGeMpeg4ExtensionConfiguration.Deserialize(SpecificSettings);
                return geXmlSettings.DiscoveryPort;
            }
        }

        /// <summary>
        /// Gets the type of extension.
        /// </summary>
        public override OmnicastExtensionType ExtensionType
        {
            get { return OmnicastExtensionType.GE; }
        }

        /// <summary>
        /// Creates a new instance of the GEMpeg4Extension class.
        /// </summary>
        /// <param name="discoveryPort">Port used for discovery.</param>
        public GEMpeg4Extension(int discoveryPort)
        {
            // OmnicastGuid is not set in this constructor.
            XmlGeMpeg4ExtensionConfiguration geXmlControl = new XmlGeMpeg4ExtensionConfiguration(discoveryPort);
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
            XmlGeMpeg4ExtensionConfiguration ge4CustomData = XmlGeMpeg4ExtensionConfiguration.Deserialize(SpecificSettings);

            // Unlike GECamPlusIP, no Username key is written, and CommandPort is written in place
            // of a reply port.
            AddValue(result, "DiscoveryBroadcastTimeout", ge4CustomData.BroadcastPeriod.ToString(), 0, indentStr);
            AddValue(result, "DiscoveryBroadcastEnabled", ge4CustomData.UseBroadcast ? "1" : "0", 0, indentStr);
            AddValue(result, "DiscoveryUnicastTimeout", ge4CustomData.UnicastPeriod.ToString(), 0, indentStr);
            AddValue(result, "Password", ge4CustomData.DefaultPassword, 1, indentStr);
            AddValue(result, "DiscoveryPort", ge4CustomData.DiscoveryPort.ToString(), 0, indentStr);
            AddValue(result, "CommandPort", ge4CustomData.CommandPort.ToString(), 0, indentStr);

            // Fixed retry count of 3, with one timeout value repeated for every attempt.
            AddValue(result, "NbRetry", "3", 0, indentStr);
            AddValue(result, "Timeout1", ge4CustomData.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(result, "Timeout2", ge4CustomData.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(result, "Timeout3", ge4CustomData.TransactionTimeout.ToString(), 0, indentStr);

            result.Append(base.ToOmnicastXml(indentStr));
            return result.ToString();
        }

        #region private data
        private static readonly Guid ExtensionGuid = new Guid("{1D5EE881-6AF1-457b-BBB1-328814855453}");

        #endregion
    }
}
