using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoStreamXmlCaps
{
    /// <summary>
    /// Holds the defaults a camera reports; the constructor marks rate limiting and keyframe
    /// interval control as unsupported.
    /// </summary>
    [XmlRoot("ArecontVideoStreamXmlCaps")]
    public class ArecontVideoStreamXmlCaps
    {
        public ArecontVideoStreamXmlCaps()
        {
            RatelimitSupported = false;
            DefaultBitrate = 0;
            DefaultRateLimit = 0;
            DefaultQuantization = 50;
            KeyFrameIntervalMode = ArecontKeyFrameIntervalMode.NotSupported;
        }

        [XmlElement("RatelimitSupported")]
        public bool RatelimitSupported { get; set; }

        /// <summary>
        /// A bitrate of 0 stands for no value reported.
        /// </summary>
        [XmlElement("DefaultBitrate")]
        public uint DefaultBitrate { get; set; }

        /// <summary>
        /// The unit of RateLimit provided by camera is in KB, 
        /// Admin UI 's bit rate numeric up/down using Kb
        /// </summary>
        [XmlElement("DefaultRateLimit")]
        public uint DefaultRateLimit { get; set; }

        /// <summary>
        /// The default quantization of 50 matches the Axis MPEG4 image quality default.
        /// </summary>
        [XmlElement("DefaultQuantization")]
        public uint DefaultQuantization { get; set; }

        /// <summary>
        /// Customize key frame setting
        /// </summary>
        [XmlElement("KeyFrameIntervalMode")]
        public ArecontKeyFrameIntervalMode KeyFrameIntervalMode { get; set; }
    }
}
