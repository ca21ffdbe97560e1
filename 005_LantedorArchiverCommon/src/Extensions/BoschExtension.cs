/*
 * Represents the Bosch camera extension, an ExtensionBase subclass that keeps an
 * XmlBoschExtensionConfiguration as XML text in SpecificSettings. The constructor seeds that text
 * from a discovery port. DiscoveryPort and ToOmnicastXml both reparse the text on each call.
 * ToOmnicastXml writes discovery, port and timeout values, converts the multicast address to a
 * signed integer, and emits a VRM folder that lists server logins in ascending priority. The base
 * class's common configuration is appended at the end.
 */
using System;
using System.Net;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    #region Extensions settings

    [DataContract]
    public class BoschExtension : ExtensionBase
    {
        private static readonly Guid ExtensionGuid = new Guid("{AD64314A-2D95-4deb-9843-A5D6EC08E753}");

        #region OmnicastExtension Members

        public static Guid ExtensionId
        {
            get
            {
                return BoschExtension.ExtensionGuid;
            }
        }

        public override Boolean CanHaveMultipleInstance
        {
            get
            {
                // For Bosch extension, multiple instances need to be supported because
                // of the current design of the Omincast Archiver driver.
                return true;
            }
        }

        public override Int32 DiscoveryPort
        {
            get
            {
                // Each read reparses SpecificSettings; on null, empty or unparsable text the
                // default configuration's port of 1800 is returned.
                XmlBoschExtensionConfiguration config = XmlBoschExtensionConfiguration.Deserialize(this.SpecificSettings);
                return config.DiscoveryPort;
            }
        }

        public override OmnicastExtensionType ExtensionType
        {
            get
            {
                return OmnicastExtensionType.Bosch;
            }
        }

        public BoschExtension(Int32 discoveryPort)
        {
            // Apart from the given discovery port, this stores the Bosch defaults, including
            // command port 1756, a transaction timeout of 5 and an empty VRM server list.
            XmlBoschExtensionConfiguration config = new XmlBoschExtensionConfiguration(discoveryPort);
            this.SpecificSettings = config.Serialize();
        }

        public override string ToOmnicastXml(string indentStr)
        {
            // <Driver>
            //    <DiscoveryBroadcastTimeout>1</DiscoveryBroadcastTimeout>
            //    <DiscoveryBroadcastEnabled>0</DiscoveryBroadcastEnabled>
            //    <DiscoveryMulticastTimeout>5</DiscoveryMulticastTimeout>
            //    <DiscoveryMulticastEnabled>1</DiscoveryMulticastEnabled>
            //    <DiscoveryMulticastIpAddress>-1450634269</DiscoveryMulticastIpAddress> // This is the integer representation of the ip address 225.86.67.83
            //    <DiscoveryUnicastTimeout>1</DiscoveryUnicastTimeout>
            //    <Password></Password>
	        //    <DiscoveryPort>1800</DiscoveryPort>
            //    <CommandPort>1756</CommandPort>
	        //    <NbRetry>3</NbRetry>
            //    <Timeout1>15</Timeout1>
            //    <Timeout2>15</Timeout2>
            //    <Timeout3>15</Timeout3>
            //    ... common configuration ...
            // </Driver>

            StringBuilder sb = new StringBuilder();
            XmlBoschExtensionConfiguration config = XmlBoschExtensionConfiguration.Deserialize(this.SpecificSettings);

            AddValue(sb, "DiscoveryBroadcastTimeout", config.BroadcastPeriod.ToString(), 0, indentStr);
            AddValue(sb, "DiscoveryBroadcastEnabled", config.UseBroadcast ? "1" : "0", 0, indentStr);
            AddValue(sb, "DiscoveryMulticastTimeout", config.MulticastPeriod.ToString(), 0, indentStr);
            AddValue(sb, "DiscoveryMulticastEnabled", config.UseMulticast ? "1" : "0", 0, indentStr);

            IPAddress ip;
            // When the stored address does not parse, the DiscoveryMulticastIpAddress element is
            // omitted entirely rather than written empty.
            if (IPAddress.TryParse(config.IpAddress, out ip))
            {
                // The order of the bytes is reversed before converting the address to an integer
                Byte[] ipBytes = ip.GetAddressBytes().Reverse().ToArray();
                // On a little-endian host, reversing the bytes makes an address a.b.c.d read as
                // a*2^24 + b*2^16 + c*2^8 + d. Because Int32 is signed, the value comes out
                // negative whenever the first byte is 128 or more.
                Int32 ipAddressInteger = BitConverter.ToInt32(ipBytes, 0);
                AddValue(sb, "DiscoveryMulticastIpAddress", ipAddressInteger.ToString(), 0, indentStr);
            }

            AddValue(sb, "DiscoveryUnicastTimeout", config.UnicastPeriod.ToString(), 0, indentStr);
            AddValue(sb, "Password", config.DefaultPassword, 1, indentStr);
            AddValue(sb, "DiscoveryPort", config.DiscoveryPort.ToString(), 0, indentStr);
            AddValue(sb, "CommandPort", config.CommandPort.ToString(), 0, indentStr);
            AddValue(sb, "NbRetry", "3", 0, indentStr);
            AddValue(sb, "Timeout1", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(sb, "Timeout2", config.TransactionTimeout.ToString(), 0, indentStr);
            AddValue(sb, "Timeout3", config.TransactionTimeout.ToString(), 0, indentStr);

            AddFolder(sb, "VRM", indentStr);
            // PadRight pads to a total width, not by a fixed amount. An empty indentStr becomes
            // five spaces, while one that is already five or more characters long is left
            // unchanged.
            AddValue(sb, "ConnectionType", (Int32)config.PlaybackMode, indentStr.PadRight(5));
	        if (config.VRMServers != null)
	        {
                // Sorting changes only this local deserialized copy; SpecificSettings still holds
                // the servers in their stored order.
                config.SortVRMServers();
		        for (Int32 i = 0; i < config.VRMServers.Count; i++)
		        {
			        // Each login's folder is named by its index after sorting, so folder 0 is the
			        // lowest Priority value.
			        AddFolder(sb, i, indentStr.PadRight(5));
                    VRMLogin login = config.VRMServers[i];
			        // The password is written exactly as stored in the login, under the
			        // EncryptedPassword element.
			        AddValue(sb, "EncryptedPassword", login.Password, indentStr.PadRight(10));
			        AddValue(sb, "Url", login.ServerUrl, indentStr.PadRight(10));
			        AddValue(sb, "Username", login.Username, indentStr.PadRight(10));
			        EndFolder(sb, i, indentStr.PadRight(5));
		        }
	        }
            // The VRM folder and its ConnectionType are always written, even when VRMServers is
            // null and no login folders are produced.
            EndFolder(sb, "VRM", indentStr);

            // The base class's common configuration follows the Bosch values.
            sb.Append(base.ToOmnicastXml(indentStr));
            return sb.ToString();
        }

        #endregion
    }

    #endregion

}
