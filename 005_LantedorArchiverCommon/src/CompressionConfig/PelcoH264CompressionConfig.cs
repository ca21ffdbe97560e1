using System.ComponentModel;
using System.Xml.Serialization;
using Lantedor.Archiver.Common.Enums;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the Pelco H264 compression config
    /// </summary>
    [XmlRoot("PelcoH264")]
    public class PelcoH264CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PelcoH264CompressionConfig"/> class.
        /// </summary>
        public PelcoH264CompressionConfig()
            : base()
        {
            ResolutionX = 352;
            ResolutionY = 240;
            ResolutionXPal = 352;
            ResolutionYPal = 288;
            IsImageCropped = false;
            OmnicastValue = 2;
            FrameRate = 30;
            KeyframeInterval = 4;
            // "this." makes the target the property. KeyFrameIntervalMesure.Seconds on the right
            // resolves to the enum type, which has the same name.
            this.KeyFrameIntervalMesure = KeyFrameIntervalMesure.Seconds;
            // A BitRate of 0 is the default, with no bitrate value set.
            BitRate = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PelcoH264CompressionConfig"/> class.
        /// </summary>
        /// <param name="frameRate">Frame rate.</param>
        /// <param name="keyframeInterval">Keyframe interval.</param>
        /// <param name="keyframeIntervalMesure">Keyframe interval mesure.</param>
        /// <param name="bitRate">Bit rate.</param>
        public PelcoH264CompressionConfig(int? frameRate, int? keyframeInterval, KeyFrameIntervalMesure? keyframeIntervalMesure, int? bitRate)
            : this()
        {
            // This runs after the default constructor, so a null argument becomes 0. It does not
            // keep the constructor default of 30.
            this.FrameRate = frameRate.HasValue ? frameRate.Value : 0;
            // A null keyframe interval becomes 0, not the default of 4.
            this.KeyframeInterval = keyframeInterval.HasValue ? keyframeInterval.Value : 0;
            // A null measure falls back to Seconds.
            this.KeyFrameIntervalMesure = keyframeIntervalMesure.HasValue ? keyframeIntervalMesure.Value : KeyFrameIntervalMesure.Seconds;
            // A null bit rate gives 0, which matches the default.
            this.BitRate = bitRate.HasValue ? bitRate.Value : 0;
        }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the key frame interval.
        /// </summary>
        [XmlElement("KeyInt")]
        public int KeyframeInterval { get; set; }
        /// <summary>
        /// This value is used by setup client for UI.
        /// </summary>
        [XmlElement("KeyIntFr")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int KeyframeIntervalFrameSerialized { get; set; }

        /// <summary>
        /// Gets or sets the key frame interval mesure (seconds or frames)
        /// </summary>
        [XmlIgnore]
        public KeyFrameIntervalMesure KeyFrameIntervalMesure
        {
            get
            {
                // Any nonzero stored value is read as Images.
                return (KeyframeIntervalFrameSerialized != 0) ? KeyFrameIntervalMesure.Images : KeyFrameIntervalMesure.Seconds;
            }
            set
            {
                // Every value other than Seconds is stored as 1.
                KeyframeIntervalFrameSerialized = (value == KeyFrameIntervalMesure.Seconds) ? 0 : 1;
            }
        }

        /// <summary>
        /// Gets or sets the bit rate.
        /// </summary>
        [XmlElement("BitRt")]
        public int BitRate { get; set; }
    }
}
