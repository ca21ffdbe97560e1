/*
 * Describes a generic unit's PTZ capabilities for XML, keeping the PTZ flag as an integer behind a
 * boolean property.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    [XmlRoot("GenericPlusVideoXmlCaps")]
    public class GenericPlusVideoXmlCaps
    {
        public GenericPlusVideoXmlCaps()
        {
            PtzModeSupported = false;
            PtzProtocolsSupported = string.Empty;
        }

        [XmlElement("PTZMode")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int PtzModeSupportedSerializable { get; set; }

        [XmlElement("PTZModeProtocols")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string PtzProtocolsSupported { get; set; }

        [XmlIgnore]
        public bool PtzModeSupported
        {
            // Any non-zero value reads as supported; writing stores 1 or 0.
            get { return PtzModeSupportedSerializable != 0; }
            set { PtzModeSupportedSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// XmlAnyElement gathers elements that match no property when reading and writes them back,
        /// so unknown elements survive a round trip.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Compatibility { get; set; }
    }
}
