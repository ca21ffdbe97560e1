using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the H264 compression config for IQeye products.
    /// </summary>
    [XmlRoot("H264")]
    public class IQeyeH264CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IQeyeH264CompressionConfig"/> class.
        /// </summary>
        public IQeyeH264CompressionConfig()
            : base()
        {
            // NTSC and PAL use the same 640x480 resolution for this product.
            ResolutionX = 640;
            ResolutionY = 480;
            ResolutionXPal = 640;
            ResolutionYPal = 480;
            IsImageCropped = false;
            OmnicastValue = 8;
            FrameRate = 15;
            Bitrate = 4000;
            // BitrateMode and BitrateModePriority are serialized directly as enum names. Renaming
            // an enum member would make existing XML fail to deserialize.
            BitrateMode = Enums.BitRateMode.Variable;
            BitrateModePriority = Enums.BitRateModePriority.ImageQuality;
            KeyFrameInterval = 1;
            // This stores 0 in KeyframeIntervalFrameSerialized, so KeyFrameInterval = 1 is read as
            // 1 second.
            KeyFrameIntervalMesure = Enums.KeyFrameIntervalMesure.Seconds;
        }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the bitrate.
        /// </summary>
        [XmlElement("Br")]
        public int Bitrate { get; set; }

        /// <summary>
        /// Gets or sets the bitrate mode.
        /// </summary>
        [XmlElement("BrM")]
        public Enums.BitRateMode BitrateMode { get; set; }


        /// <summary>
        /// Gets or sets the bitrate mode priority.
        /// </summary>
        [XmlElement("BrP")]
        public Enums.BitRateModePriority BitrateModePriority { get; set; }

        /// <summary>
        /// Gets or sets the key frame interval.
        /// </summary>
        [XmlElement("KfI")]
        public int KeyFrameInterval { get; set; }
        /// <summary>
        /// This value is used by setup client for UI.
        /// </summary>
        [XmlElement("KfIF")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int KeyframeIntervalFrameSerialized { get; set; }

        /// <summary>
        /// Gets or sets the key frame interval mesure (seconds or frames)
        /// </summary>
        [XmlIgnore]
        public Enums.KeyFrameIntervalMesure KeyFrameIntervalMesure
        {
            get
            {
                // Any nonzero stored value is read as Images.
                return (KeyframeIntervalFrameSerialized != 0) ? Enums.KeyFrameIntervalMesure.Images : Enums.KeyFrameIntervalMesure.Seconds;
            }
            set
            {
                // Every value other than Seconds is stored as 1.
                KeyframeIntervalFrameSerialized = (value == Enums.KeyFrameIntervalMesure.Seconds) ? 0 : 1;
            }
        }
    }
}
