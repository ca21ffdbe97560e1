/*
 * Holds the discovery settings for Acti units and converts them to and from XML through
 * SerializationHelper. The constructor sets these defaults: ports 6000 to 6100, 1000 packets per
 * second, empty credentials, and reply port 6006 with the custom reply port turned off.
 */
using System.Xml;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// ActiDiscoveryConfig provide message containing discovery configuration of Acti versions
    /// </summary>
    [XmlRoot("ActiDiscoveryConfig")]
    public class ActiDiscoveryConfig
    {
        public ActiDiscoveryConfig()
        {
            StartPort = 6000;
            StopPort = 6100;
            UserName = string.Empty;
            Password = string.Empty;
            PacketPerSecond = 1000;
            IsCustomReplyPort = false;
            ReplyPort = 6006;
        }

        [XmlElement("StartPort")]
        public int StartPort { get; set; }

        [XmlElement("StopPort")]
        public int StopPort { get; set; }

        [XmlElement("UserName")]
        public string UserName { get; set; }

        [XmlElement("Password")]
        public string Password { get; set; }

        [XmlElement("PacketPerSecond")]
        public int PacketPerSecond { get; set; }

        /// <summary>
        /// The flag is carried as an integer in the IsCustomReplyPort element; writing stores 1 or
        /// 0, and on reading any non-zero value means true.
        /// </summary>
        [XmlElement("IsCustomReplyPort")]
        public int IsCustomReplyPortSerializable { get; set; }

        [XmlIgnore]
        public bool IsCustomReplyPort
        {
            get { return IsCustomReplyPortSerializable!= 0; }
            set { IsCustomReplyPortSerializable = value?1:0; }
        }

        [XmlElement("ReplyPort")]
        public int ReplyPort { get; set; }

        public static ActiDiscoveryConfig Deserialize(string xml)
        {
            return SerializationHelper.Deserialize<ActiDiscoveryConfig>(xml);
        }

        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof (ActiDiscoveryConfig));
        }
    }
}
