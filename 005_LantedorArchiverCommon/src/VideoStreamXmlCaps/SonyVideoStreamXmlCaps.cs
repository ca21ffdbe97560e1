/*
 * Describes a Sony unit's video stream capabilities for XML: supported H.264 profiles, frame
 * rates, bit rates and resolutions held as strings, plus an optional bit rate cap range. The
 * constructor sets the profile to "baseline", the lists to empty and the cap to unsupported with
 * zero bounds.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.VideoStreamXmlCaps
{
    [XmlRoot("SonyVideoStreamXmlCaps")]
    [XmlBackwardCompatibilityCheck]
    public class SonyVideoStreamXmlCaps
    {
        public SonyVideoStreamXmlCaps()
        {
            H264Profiles = "baseline";
            FrameRates = string.Empty;
            BitRates = string.Empty;
            Resolutions = string.Empty;
            BitRateCapSupported = false;
            BitRateCapMax = 0;
            BitRateCapMin = 0;
        }

        [XmlElement("H264Profiles")]
        public string H264Profiles { get; set; }

        [XmlElement("FrameRates")]
        public string FrameRates { get; set; }

        [XmlElement("BitRates")]
        public string BitRates { get; set; }

        [XmlElement("Resolutions")]
        public string Resolutions { get; set; }

        // Note: do not use a boolean, it is not serialize as an int but as string true/false
        [XmlIgnore]
        public bool BitRateCapSupported
        {
            get { return BitRateCapSupportedSerialization != 0; }
            set { BitRateCapSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// Backs BitRateCapSupported; on reading, any non-zero value means true.
        /// </summary>
        [XmlElement("BitRateCapSupported")]
        public int BitRateCapSupportedSerialization { get; set; }


        [XmlElement("BitRateCapMax")]
        public int BitRateCapMax { get; set; }


        [XmlElement("BitRateCapMin")]
        public int BitRateCapMin { get; set; }

    }
}
