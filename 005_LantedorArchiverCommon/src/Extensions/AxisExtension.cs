/*
 * Represents the Axis camera extension, an ExtensionBase subclass whose constructor copies its
 * fixed GUID into OmnicastGuid. ToOmnicastXml deserializes the XML in SpecificSettings into an
 * XmlAxisExtensionConfiguration, writes the Axis driver values in a fixed order and appends the
 * base class's common configuration. Unlike the other drivers here, it also emits an RTSP port and
 * a DNS flag.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    #region Extensions settings

    [DataContract]
    public class AxisExtension : ExtensionBase
    {
        private static readonly Guid ExtensionGuid = new Guid("{87D3B215-C462-4f2a-9D55-BACB3614A123}");

        #region OmnicastExtension Members

        public static Guid ExtensionId
        {
            get
            {
                return AxisExtension.ExtensionGuid;
            }
        }

        public override OmnicastExtensionType ExtensionType
        {
            get
            {
                return OmnicastExtensionType.Axis;
            }
        }

        public AxisExtension()
        {
            // OmnicastGuid gets the same GUID that ExtensionId returns.
            this.OmnicastGuid = AxisExtension.ExtensionGuid;
        }

        public override string ToOmnicastXml(string indentStr)
        {
            // <Driver>
            //    <UnitType>149276753</UnitType>
            //    <ProductID />
            //    <DriverID>Lantedor.Archiver.Axis.Driver</DriverID>
            //    <Version>4.2.0.19110</Version>
            //    <TCPIPPort />
            //    <DiscoveryUnicastTimeout>1</DiscoveryUnicastTimeout>
            //    <Password />
            //    <Username>DO_NOT_CHANGE_THIS</Username>
            //    <RtspPort>554</RtspPort>
            //    <DiscoveryPort>0</DiscoveryPort>
            //    <UseHttps>0</UseHttps>
            //    <NbRetry>3</NbRetry>
            //    <Timeout1>15</Timeout1>
            //    <Timeout2>15</Timeout2>
            //    <Timeout3>15</Timeout3>
            //    <UseDNS>1</UseDNS>
            //    ... common configuration ...
            // </Driver>

            StringBuilder sb = new StringBuilder();
            // Null, empty or unparsable settings yield the defaults: RTSP port 554, UseHttps
            // false, UseDNS true, a unicast period of 1 and a timeout of 15.
            XmlAxisExtensionConfiguration config = XmlAxisExtensionConfiguration.Deserialize(this.SpecificSettings);

            AddValue(sb, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            AddValue(sb, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(sb, "Username", config.DefaultUsername, 1, indentStr);
            // The RTSP port is taken from the configuration, 554 unless changed.
            AddValue(sb, "RtspPort", config.RtspPort.ToString(), 0, indentStr);
            // The discovery port is the literal 0, because this configuration stores none.
            AddValue(sb, "DiscoveryPort", "0", 0, indentStr);
            AddValue(sb, "UseHttps", config.UseHttps ? "1" : "0", 0, indentStr);
            AddValue(sb, "NbRetry", "3", 0, indentStr);
            // TransactionTimeout is copied into all three timeout elements, and NbRetry just above
            // is fixed at 3.
            AddValue(sb, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(sb, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(sb, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);
            // UseDNS is written as 1 or 0 and is the last Axis-specific element before the common
            // configuration.
            AddValue(sb, "UseDNS", config.UseDNS ? "1" : "0", 0, indentStr);

            // The base class's common configuration is appended last.
            sb.Append(base.ToOmnicastXml(indentStr));
            return sb.ToString();
        }

        #endregion
    }

    #endregion

}
