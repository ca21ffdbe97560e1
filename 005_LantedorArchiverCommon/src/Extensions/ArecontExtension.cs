/*
 * Represents the Arecont camera extension, an ExtensionBase subclass whose constructor stamps its
 * fixed GUID into OmnicastGuid. ToOmnicastXml reads the XML held in SpecificSettings through
 * XmlArecontExtensionConfiguration.Deserialize. It then writes the driver values in a fixed order
 * and appends the base class's common configuration. This extension stores no discovery port, so
 * the DiscoveryPort element is always written as 0.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    #region Extensions settings

    [DataContract]
    public class ArecontExtension : ExtensionBase
    {
        private static readonly Guid ExtensionGuid = new Guid("{6BD0330A-6007-46a5-A49C-26C2F612F1CA}");

        public static Guid ExtensionId
        {
            get
            {
                return ArecontExtension.ExtensionGuid;
            }
        }

        public override Boolean CanHaveMultipleInstance
        {
            get
            {
                // Reports that multiple instances are not supported, unlike the ACTi and Bosch
                // extensions, which return true.
                return false;
            }
        }
        public override OmnicastExtensionType ExtensionType
        {
            get
            {
                return OmnicastExtensionType.Arecont;
            }
        }
        public ArecontExtension()
        {
            // OmnicastGuid receives the same value that ExtensionId returns, so both identify this
            // extension with one GUID.
            this.OmnicastGuid = ArecontExtension.ExtensionGuid;
        }
        public override string ToOmnicastXml(string indentStr)
        {
            // <Driver>
            //    <UnitType>149276753</UnitType>
            //    <ProductID />
            //    <DriverID>Lantedor.Archiver.Arecont.Driver</DriverID>
            //    <Version>4.1.4.1</Version>
            //    <TCPIPPort />
            //    <DiscoveryUnicastTimeout>1</DiscoveryUnicastTimeout>
            //    <Password />
            //    <Username>DO_NOT_CHANGE_THIS</Username>
            //    <InterfaceIP> 
            //       <Description>Redirection 1</Description>
            //       <IP>239.255.255.251</IP>
            //       <SubnetMask />
            //       <DNS1 />
            //       <DNS2 />
            //       <InterfaceType>2</InterfaceType>
            //       <Default />
            //       <PPPoEUsername />
            //       <PPPoEPassword />
            //    </InterfaceIP>
            //    <LocalEMAP>1</LocalEMAP>
            //    <EMAPonAuxOut />
            //    <Version />
            //    <DiscoveryPort>0</DiscoveryPort>
            //    <NbRetry>3</NbRetry>
            //    <Timeout1>15</Timeout1>
            //    <Timeout2>15</Timeout2>
            //    <Timeout3>15</Timeout3>
            //    ... common configuration ...
            // </Driver>

            StringBuilder sb = new StringBuilder();
            // Null, empty or unparsable settings fall back to a default configuration: a
            // transaction timeout of 15, a unicast period of 1, and null default credentials.
            XmlArecontExtensionConfiguration config = XmlArecontExtensionConfiguration.Deserialize(this.SpecificSettings);

            AddValue(sb, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            AddValue(sb, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(sb, "Username", config.DefaultUsername, 1, indentStr);
            // No port is stored for this extension, so the literal 0 is written.
            AddValue(sb, "DiscoveryPort", "0", 0, indentStr);
            AddValue(sb, "NbRetry", "3", 0, indentStr);
            // TransactionTimeout is repeated into Timeout1, Timeout2 and Timeout3, and NbRetry
            // above is fixed at 3.
            AddValue(sb, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(sb, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(sb, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            // The base class's common configuration is appended after the Arecont-specific values.
            sb.Append(base.ToOmnicastXml(indentStr));
            return sb.ToString();
        }
    }

    #endregion

}
