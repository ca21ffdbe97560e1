/*
 * Holds a single video type number, serialized as the VidType element under the root
 * ActiVideoXMLCfg and defaulting to 0.
 */
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    [XmlRoot("ActiVideoXMLCfg")]
    public class ActiVideoXmlConfig
    {
        public ActiVideoXmlConfig()
        {
            VideoType = 0;
        }

        [XmlElement("VidType")]
        public uint VideoType { get; set; }
    }
}
