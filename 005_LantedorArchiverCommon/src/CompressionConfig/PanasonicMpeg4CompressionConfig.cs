using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the Panasonic MPEG4 stream configuration.
    /// </summary>
    [XmlRoot("PanasonicMp4")]
    public class PanasonicMpeg4CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PanasonicMpeg4CompressionConfig"/> class.
        /// </summary>
        public PanasonicMpeg4CompressionConfig()
            : base()
        {
            ResolutionX = 320;
            ResolutionY = 240;
            ResolutionXPal = 0;
            // The PAL resolution of 0x0 matches the other Panasonic configs.
            ResolutionYPal = 0;
            IsImageCropped = false;
            OmnicastValue = 16;
            BitRate = 512;
            ImageQuality = Enums.PanasonicImageQuality.Medium;
            KeyframeInterval = 1;
            FrameRate = 30;
            // This stores 0 in StreamingPriority.
            BitRateModePriority = Enums.BitRateModePriority.ImageQuality;
        }

        /// <summary>
        /// Gets or sets the bitrate.
        /// </summary>
        [XmlElement("Brt")]
        public int BitRate { get; set; }

        /// <summary>
        /// Gets or sets the quality.
        /// </summary>
        [XmlElement("Qtz")]
        public Enums.PanasonicImageQuality ImageQuality { get; set; }

        /// <summary>
        /// Gets or sets the keyframe interval.
        /// </summary>
        [XmlElement("KeyInt")]
        public int KeyframeInterval { get; set; }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }
        
        /// <summary>
        /// Gets or sets the streaming priority for bitrate mode.
        /// </summary>
        [XmlElement("Pri")]
        public int StreamingPriority { get; set; }

        /// <summary>
        /// Gets or sets the bitrate control.
        /// </summary>
        [XmlIgnore]
        public Enums.BitRateModePriority BitRateModePriority
        {
            get
            {
                // Pri is shared by name with the H264 class, but only two states exist here. A
                // stored value of 2 or 3 reads as Framerate.
                return (StreamingPriority != 0) ? Enums.BitRateModePriority.Framerate : Enums.BitRateModePriority.ImageQuality;
            }
            set
            {
                // Every value other than ImageQuality, including BestEffort or Vbr if the enum has
                // them, is stored as 1 and reads back as Framerate.
                StreamingPriority = (value == Enums.BitRateModePriority.ImageQuality) ? 0 : 1;
            }
        }
    }
}
