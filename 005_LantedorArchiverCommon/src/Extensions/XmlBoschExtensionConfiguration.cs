/*
 * Holds the Bosch extension's settings, including an ordered list of VRM server logins, as
 * XML-serializable classes. XmlBoschExtensionConfiguration is serialized into text by Serialize
 * and rebuilt by the static Deserialize, which returns defaults on null, empty or unparsable
 * input. SortVRMServers orders the login list by ascending Priority, which BoschExtension relies
 * on before it writes numbered login folders.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using Lantedor.Serialization;


namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// Holds one VRM server login, with its password kept in the form the caller supplies through
    /// the constructor.
    /// </summary>
    [Serializable]
    public sealed class VRMLogin
    {
        #region Access methods

        /// <summary>
        /// The element names P, PR, URL and U keep the serialized login compact.
        /// </summary>
        [XmlElement("P")]
        public String Password { get; set; }

        /// <summary>
        /// Lower values sort first in SortVRMServers; the value defaults to 0 when absent.
        /// </summary>
        [XmlElement("PR")]
        public UInt32 Priority { get; set; }

        [XmlElement("URL")]
        public String ServerUrl { get; set; }

        [XmlElement("U")]
        public String Username { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// XmlSerializer needs this parameterless constructor, and it starts the strings as empty
        /// rather than null, so logins with missing elements still hold empty strings.
        /// </summary>
        public VRMLogin()
        {
            this.ServerUrl = String.Empty;
            this.Username = String.Empty;
            this.Password = String.Empty;
        }
        /// <summary>
        /// The password argument is stored as given, without any transformation.
        /// </summary>
        public VRMLogin(UInt32 priority, String server, String username, String encryptedPassword)
        {
            this.Priority = priority;
            this.ServerUrl = server;
            this.Username = username;
            this.Password = encryptedPassword;
        }

        #endregion
    }

    #region Extensions settings

    /// <summary>
    /// The two constructors differ only in the discovery port: one uses the given value and the
    /// other uses 1800.
    /// </summary>
    [Serializable]
    [XmlRoot("XmlBoschExtensionConfiguration")]
    public sealed class XmlBoschExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        #region Access methods

        /// <summary>
        /// The period, in seconds, of the broadcasting search operation
        /// </summary>
        [XmlElement("BroadcastPeriod")]
        public Int32 BroadcastPeriod { get; set; }

        [XmlElement("CommandPort")]
        public Int32 CommandPort { get; set; }

        [XmlElement("DefaultPassword")]
        public String DefaultPassword { get; set; }

        /// <summary>
        /// The UDP port to use to detect the Security Cameras. THis value must match the value that is configured into the security camera.
        /// This port is also used as the listening port that the Omnicast software will use to receive answers from the security camera.
        /// </summary>
        [XmlElement("DiscoveryPort")]
        public override Int32 DiscoveryPort { get; set; }

        [XmlElement("IpAddress")]
        public String IpAddress { get; set; }

        [XmlElement("MulticastPeriod")]
        public Int32 MulticastPeriod { get; set; }

        [XmlElement("PlaybackMode")]
        public VRMPlaybackMode PlaybackMode { get; set; }

        [XmlElement("TransactionTimeout")]
        public Int32 TransactionTimeout { get; set; }

        [XmlElement("UnicastPeriod")]
        public Int32 UnicastPeriod { get; set; }

        [XmlElement("UseBroadcast")]
        public Boolean UseBroadcast { get; set; }

        [XmlElement("UseMulticast")]
        public Boolean UseMulticast { get; set; }

        /// <summary>
        /// The list is serialized as a VRMServers element containing one Login element per entry.
        /// </summary>
        [XmlArray("VRMServers")]
        [XmlArrayItem("Login")]
        public List<VRMLogin> VRMServers { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// The transaction timeout defaults to 5 here, while the other video-unit configurations
        /// use 15.
        /// </summary>
        public XmlBoschExtensionConfiguration(int discoveryPort)
        {
            this.CommandPort = 1756;
            this.DiscoveryPort = discoveryPort;
            this.TransactionTimeout = 5;
            this.UnicastPeriod = 1;
            this.UseBroadcast = true;
            this.BroadcastPeriod = 1;
            this.UseMulticast = true;
            this.MulticastPeriod = 1;
            this.IpAddress = "225.86.67.83";
            this.VRMServers = new List<VRMLogin>();
        }

        /// <summary>
        /// XmlSerializer runs this constructor before filling elements, so missing settings keep
        /// these defaults and the server list starts empty rather than null.
        /// </summary>
        public XmlBoschExtensionConfiguration()
        {
            this.CommandPort = 1756;
            this.DiscoveryPort = 1800;
            this.TransactionTimeout = 5;
            this.UnicastPeriod = 1;
            this.UseBroadcast = true;
            this.BroadcastPeriod = 1;
            this.UseMulticast = true;
            this.MulticastPeriod = 1;
            this.IpAddress = "225.86.67.83";
            this.VRMServers = new List<VRMLogin>();
        }

        #endregion

        #region Static Methods

        public static XmlBoschExtensionConfiguration Deserialize(String sXml)
        {
            // Null or empty text skips parsing and returns the default instance below.
            if (!String.IsNullOrEmpty(sXml))
            {
                XmlSerializer xs = new XmlSerializer(typeof(XmlBoschExtensionConfiguration));

                try
                {
                    using (StringReader sr = new StringReader(sXml))
                    {
                        // Any parse error is swallowed by the empty catch, and the default
                        // instance is returned instead.
                        return xs.Deserialize(sr) as XmlBoschExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlBoschExtensionConfiguration();
        }

        #endregion

        #region Methods

        public String Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlBoschExtensionConfiguration));
        }

        public void SortVRMServers()
        {
	        // A null list is left as is, so calling this method is harmless when the XML
	        // explicitly cleared the servers.
	        if (this.VRMServers != null)
	        {
                // List.Sort is not stable, so logins with equal Priority may come out in either
                // order.
                this.VRMServers.Sort(delegate(VRMLogin x, VRMLogin y)
                {
                    return x.Priority.CompareTo(y.Priority);
                });
            }
        }

        #endregion
    }

    #endregion
}
