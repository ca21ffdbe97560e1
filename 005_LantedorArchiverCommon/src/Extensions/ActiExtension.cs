/*
 * Represents the ACTi camera extension as a data-contract subclass of ExtensionBase whose settings
 * are kept as XML text in SpecificSettings. The constructor builds an
 * XmlActiExtensionConfiguration from a discovery port and stores its serialized form. The
 * DiscoveryPort getter and ToOmnicastXml each deserialize that text again on every call, so the
 * stored string is the only persistent copy and changes made to a deserialized object are lost
 * unless reserialized. ToOmnicastXml writes the ACTi driver values first and then appends the
 * common configuration produced by the base class.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    #region Extensions settings

    [DataContract]
    public class ActiExtension : ExtensionBase
    {
        private static readonly Guid ExtensionGuid = new Guid("{590A835C-3A0F-4215-BE8A-07A745429253}");

        #region OmnicastExtension Members

        public static Guid ExtensionId
        {
            get
            {
                return ActiExtension.ExtensionGuid;
            }
        }

        /// <summary>
        /// ACTi and Bosch both return true here, while Arecont returns false.
        /// </summary>
        public override Boolean CanHaveMultipleInstance
        {
            get
            {
                // For ACTi extension, multiple instances need to be supported so that
                // the driver can listen to multiple security cameras.
                return true;
            }
        }

        public override Int32 DiscoveryPort
        {
            get
            {
                // SpecificSettings is parsed again on each read. If the text is null or empty, or
                // fails to parse, Deserialize returns a default configuration whose discovery port
                // is 6005.
                XmlActiExtensionConfiguration config = XmlActiExtensionConfiguration.Deserialize(this.SpecificSettings);
                return config.DiscoveryPort;
            }
        }

        public override OmnicastExtensionType ExtensionType
        {
            get
            {
                return OmnicastExtensionType.ACTi;
            }
        }

        public ActiExtension(Int32 discoveryPort)
        {
            // The port overload also derives the reply port as discoveryPort + 1, so passing 6005
            // stores a reply port of 6006. It also sets broadcast and unicast periods of 1, a
            // transaction timeout of 15 and enables broadcast.
            XmlActiExtensionConfiguration config = new XmlActiExtensionConfiguration(discoveryPort);
            this.SpecificSettings = config.Serialize();
        }

        public override string ToOmnicastXml(string indentStr)
        {
            // <OmnicastDriverConfig>
            //    <DiscoveryBroadcastTimeout>1</DiscoveryBroadcastTimeout>
            //    <DiscoveryBroadcastEnabled>0</DiscoveryBroadcastEnabled>
            //    <DiscoveryUnicastTimeout>1</DiscoveryUnicastTimeout>
            //    <Password />
            //    <Username>DO_NOT_CHANGE_THIS</Username>
            //    <DiscoveryPort>6005</DiscoveryPort>
            //    <DiscoveryPort1>6005</DiscoveryPort1>
            //    <DiscoveryPort2>6006</DiscoveryPort2>
            //    <NbRetry>3</NbRetry>
            //    <Timeout1>15</Timeout1>
            //    <Timeout2>15</Timeout2>
            //    <Timeout3>15</Timeout3>
            //    ... common configuration ...
            // </OmnicastDriverConfig>

            StringBuilder sb = new StringBuilder();
            XmlActiExtensionConfiguration config = XmlActiExtensionConfiguration.Deserialize(this.SpecificSettings);

            AddValue(sb, "DiscoveryBroadcastTimeout", config.BroadcastPeriod.ToString(), 0, indentStr);
            // Boolean settings are written as the digits 1 or 0 rather than as True or False.
            AddValue(sb, "DiscoveryBroadcastEnabled", config.UseBroadcast ? "1" : "0", 0, indentStr);
            AddValue(sb, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            AddValue(sb, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(sb, "Username", config.DefaultUsername, 1, indentStr);
            AddValue(sb, "DiscoveryPort", config.DiscoveryPort.ToString(), 0, indentStr);
            // DiscoveryPort1 repeats the discovery port and DiscoveryPort2 carries the reply port,
            // for example 6005 and 6006 with the defaults.
            AddValue(sb, "DiscoveryPort1", config.DiscoveryPort.ToString(), 0, indentStr);
            AddValue(sb, "DiscoveryPort2", config.DiscoveryReplyPort.ToString(), 0, indentStr);
            // The retry count is the literal 3 and is not part of the stored configuration.
            AddValue(sb, "NbRetry", "3", 0, indentStr);
            // The single TransactionTimeout value is written into all three timeout elements.
            AddValue(sb, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(sb, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(sb, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            // The common settings from the base class follow the ACTi-specific values in the same
            // output string.
            sb.Append(base.ToOmnicastXml(indentStr));
            return sb.ToString();
        }

        #endregion
    }

    #endregion

}
