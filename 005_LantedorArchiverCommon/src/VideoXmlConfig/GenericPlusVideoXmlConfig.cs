/*
 * Holds the PTZ mode and protocol chosen for a generic unit; unknown XML elements are kept in
 * Compatibility and written back when the object is serialized.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    [XmlRoot("GenericPlusVideoXMLCfg")]
    public class GenericPlusVideoXmlConfig
    {
        public GenericPlusVideoXmlConfig()
        {
            PtzMode = 0;
            PtzProtocol = string.Empty;
        }

        [XmlElement("PtzMode")]
        public uint PtzMode { get; set; }

        [XmlElement("PtzProtocol")]
        public string PtzProtocol { get; set; }

        [XmlAnyElement]
        public XmlElement[] Compatibility { get; set; }
    }
}
