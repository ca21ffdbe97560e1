using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the Panasonic H264 stream configuration.
    /// </summary>
    [XmlRoot("PanasonicH264")]
    public class PanasonicH264CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PanasonicH264CompressionConfig"/> class.
        /// </summary>
        public PanasonicH264CompressionConfig()
            : base()
        {
            ResolutionX = 320;
            ResolutionY = 240;
            // A PAL resolution of 0x0 here means no separate PAL size is given. The same pattern
            // appears in the other Panasonic and Sony configs.
            ResolutionXPal = 0;
            ResolutionYPal = 0;
            IsImageCropped = false;
            // 16 is the same OmnicastValue the Sony configs use.
            OmnicastValue = 16;
            BitRate = 512;
            // The default floor is half of the 512 default bitrate.
            MinBitRate = 256;
            ImageQuality = Enums.PanasonicImageQuality.Medium;
            KeyframeInterval = 1;
            FrameRate = 30;
            // ImageQuality is stored as 0 in the Pri element.
            BitRateModePriority = Enums.PanasonicBitRateModePriority.ImageQuality;
        }

        /// <summary>
        /// Gets or sets the bitrate.
        /// </summary>
        [XmlElement("Brt")]
        public int BitRate { get; set; }

        /// <summary>
        /// Gets or sets the minimum bit rate.
        /// </summary>
        [XmlElement("BrtMin")]
        public int MinBitRate { get; set; }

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
        public Enums.PanasonicBitRateModePriority BitRateModePriority
        {
            get
            {
                // Values outside 0 to 3, including negative ones, read as ImageQuality. A stored
                // value of that kind is replaced with 0 on the next set.
                switch (StreamingPriority)
                {
                    case 0:
                    default:
                        return Enums.PanasonicBitRateModePriority.ImageQuality;
                    case 1:
                        return Enums.PanasonicBitRateModePriority.Framerate;
                    case 2:
                        return Enums.PanasonicBitRateModePriority.BestEffort;
                    case 3:
                        return Enums.PanasonicBitRateModePriority.Vbr;
                }
            }
            set
            {
                // The enum's integer value is stored as-is. The getter only maps 0 to 3, so the
                // enum members must keep the values 0 ImageQuality, 1 Framerate, 2 BestEffort and
                // 3 Vbr for a round trip to work.
                StreamingPriority = (int)value;
            }
        }
    }
}
