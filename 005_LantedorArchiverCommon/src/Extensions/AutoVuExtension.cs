/*
 * Represents the AutoVu extension, an ExtensionBase subclass whose constructor copies its fixed
 * GUID into OmnicastGuid. ToOmnicastXml deserializes the XML kept in SpecificSettings into an
 * XmlAutoVuExtensionConfiguration, writes the driver values in a fixed order and then appends the
 * base class's common configuration. No port is stored, so DiscoveryPort is always written as 0.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    #region Extensions settings

    [DataContract]
    public class AutoVuExtension : ExtensionBase
    {
        private static readonly Guid ExtensionGuid = new Guid("{8DC994C1-B10C-4ce1-8AB3-2EF3FD43FC24}");

        #region OmnicastExtension Members

        public static Guid ExtensionId
        {
            get
            {
                return AutoVuExtension.ExtensionGuid;
            }
        }

        public override OmnicastExtensionType ExtensionType
        {
            get
            {
                return OmnicastExtensionType.AutoVu;
            }
        }


        public AutoVuExtension()
        {
            // OmnicastGuid gets the same GUID that ExtensionId returns.
            this.OmnicastGuid = AutoVuExtension.ExtensionGuid;
        }

        public override string ToOmnicastXml(string indentStr)
        {
            // <Driver>
            //    <UnitType>149276753</UnitType>
            //    <ProductID />
            //    <DriverID>Lantedor.Archiver.AutoCamera.Driver</DriverID>
            //    <Version>4.2.0.20310</Version>
            //    <TCPIPPort />
            //    <UseHttps>0</UseHttps>
            //    <DiscoveryUnicastTimeout>1</DiscoveryUnicastTimeout>
            //    <Password />
            //    <Username>DO_NOT_CHANGE_THIS</Username>
            //    <DiscoveryPort>0</DiscoveryPort>
            //    <NbRetry>3</NbRetry>
            //    <Timeout1>15</Timeout1>
            //    <Timeout2>15</Timeout2>
            //    <Timeout3>15</Timeout3>
            //    ... common configuration ...
            // </Driver>

            StringBuilder sb = new StringBuilder();
            // If SpecificSettings is null, empty or fails to parse, a default configuration is
            // used: UseHttps false, a unicast period of 1 and a transaction timeout of 15.
            XmlAutoVuExtensionConfiguration config = XmlAutoVuExtensionConfiguration.Deserialize(this.SpecificSettings);

            // The HTTPS flag becomes 1 or 0, and with the defaults it is written as 0.
            AddValue(sb, "UseHttps", config.UseHttps ? "1" : "0", 0, indentStr);
            AddValue(sb, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            AddValue(sb, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(sb, "Username", config.DefaultUsername, 1, indentStr);
            // The literal 0 is written because this configuration has no port setting; NbRetry
            // below is likewise fixed at 3.
            AddValue(sb, "DiscoveryPort", "0", 0, indentStr);
            AddValue(sb, "NbRetry", "3", 0, indentStr);
            // One TransactionTimeout value fills all three timeout elements.
            AddValue(sb, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(sb, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(sb, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            // The base class's common configuration follows the AutoVu values in the returned
            // string.
            sb.Append(base.ToOmnicastXml(indentStr));
            return sb.ToString();
        }

        #endregion
    }

    #endregion

}
