using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the mpeg4 compression config
    /// </summary>
    [XmlRoot("Mpeg4")]
    public class LantedorMpeg4CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LantedorMpeg4CompressionConfig"/> class.
        /// </summary>
        public LantedorMpeg4CompressionConfig()
            : base()
        {
            // These defaults are assigned after the base constructor has run, so they override
            // whatever the base sets for resolution and OmnicastValue. NTSC is 352x240 and PAL is
            // 352x288.
            ResolutionX = 352;
            ResolutionY = 240;
            ResolutionXPal = 352;
            ResolutionYPal = 288;
            IsImageCropped = false;
            OmnicastValue = 2;
            FrameRate = 30;
            Bitrate = 512;            
            KeyFrameInterval = 4;
            // This only stores 0 in KeyframeIntervalFrameSerialized. KeyFrameInterval keeps its
            // own value and is read as 4 seconds.
            KeyFrameIntervalMesure = Enums.KeyFrameIntervalMesure.Seconds;
            Quality = 80;
            VariableBitrate = false;
            // This is stored as "fps". Any other enum value is stored as "quality".
            BitRateModePriority = Enums.BitRateModePriority.Framerate;
        }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the bitrate.
        /// </summary>
        [XmlElement("Kbps")]
        public int Bitrate { get; set; }

        /// <summary>
        /// Gets or sets the key frame interval.
        /// </summary>
        [XmlElement("KFI")]
        public int KeyFrameInterval { get; set; }
        /// <summary>
        /// This value is used by setup client for UI.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("KeyIntFr")]
        public int KeyframeIntervalFrameSerialized { get; set; }
        /// <summary>
        /// Gets or sets the key frame interval mesure (seconds or frames)
        /// </summary>
        [XmlIgnore]
        public Enums.KeyFrameIntervalMesure KeyFrameIntervalMesure 
        {
            get
            {
                // Any nonzero stored value reads back as Images. A file holding 2 therefore reads
                // back as Images and is rewritten as 1 on the next set.
                return (KeyframeIntervalFrameSerialized != 0) ? Enums.KeyFrameIntervalMesure.Images : Enums.KeyFrameIntervalMesure.Seconds;
            }
            set
            {
                // Every value other than Seconds is stored as 1, so only two states survive a
                // save.
                KeyframeIntervalFrameSerialized = (value == Enums.KeyFrameIntervalMesure.Seconds) ? 0 : 1;
            }
        }

        /// <summary>
        /// Gets or sets the quality factor use by the jpeg time.
        /// </summary>
        [XmlElement("Qua")]
        public int Quality { get; set; }

        /// <summary>
        /// Is the stream a variable bitrate
        /// </summary>
        [XmlElement("VBR")]
        public int VariableBitRateSerialized { get; set; }

        /// <summary>
        /// Gets or sets the is variable bitrate.
        /// </summary>
        [XmlIgnore]
        public bool VariableBitrate
        {
            get { return VariableBitRateSerialized != 0; }
            set 
            {
                // The XML holds 0 or 1 instead of a boolean. Any nonzero value read from a file
                // reads back as true.
                VariableBitRateSerialized = value ? 1 : 0;
            }
        }
   
        
        /// <summary>
        /// Indicates whether driver (codec) has been initialized
        /// </summary>
        [XmlElement("Init")]
        public int InitializedSerialized { get; set; }

        /// <summary>
        /// Gets or sets the initialized value.
        /// </summary>
        [XmlIgnore]
        public bool Initialized
        {
            get { return InitializedSerialized !=0; }
            set
            {
                // A setter always writes exactly 0 or 1, even though the getter accepts any
                // nonzero value.
                InitializedSerialized = value ? 1 : 0;
            }
        }
        

        /// <summary>
        /// Gets or sets the bitrate mode priority.
        /// </summary>
        [XmlElement("BRMdPr")]
        public string BitRateModePrioritySerialized { get; set; }

        /// <summary>
        /// Gets or sets the bitrate mode priority.
        /// </summary>
        [XmlIgnore]
        public Enums.BitRateModePriority BitRateModePriority
        {
            get
            {
                // The current MPEG4 pages only use fps/quality as possible priority modes
                switch (BitRateModePrioritySerialized)
                {
                    // The comparison is exact and case-sensitive. "FPS", a null value or a missing
                    // element all fall through to ImageQuality.
                    case "fps":
                        return Enums.BitRateModePriority.Framerate;
                    case "quality":
                    default:
                        // A missing or unknown string reads as ImageQuality. A deserialized object
                        // without a BRMdPr element therefore does not keep the Framerate default
                        // that the constructor set.
                        return Enums.BitRateModePriority.ImageQuality;
                }
            }
            set
            {
                // Select the omnicast priority mode string
                switch (value)
                {
                    case Enums.BitRateModePriority.Framerate:
                        BitRateModePrioritySerialized = "fps";
                        break;
                    case Enums.BitRateModePriority.ImageQuality:
                    default:
                        // Priorities other than Framerate collapse to "quality", so they read back
                        // as ImageQuality and the original value is lost.
                        BitRateModePrioritySerialized = "quality";
                        break;
                }
            }
        }
    }
}
