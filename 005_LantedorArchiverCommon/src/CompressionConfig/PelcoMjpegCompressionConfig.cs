using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the Pelco Mjpeg compression config
    /// </summary>
    [XmlRoot("PelcoMjpeg")]
    public class PelcoMjpegCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PelcoMjpegCompressionConfig"/> class.
        /// </summary>
        public PelcoMjpegCompressionConfig()
            : base()
        {
            ResolutionX = 352;
            ResolutionY = 240;
            ResolutionXPal = 352;
            ResolutionYPal = 288;
            // Unlike the other Pelco configs, this one sets no OmnicastValue, so it keeps the base
            // value.
            IsImageCropped = false;
            FrameRate = 30;
            KeyframeInterval = 4;
            // The interval is measured in seconds, stored as 0.
            KeyframeIntervalFrame = false;
            BitRate = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PelcoMjpegCompressionConfig"/> class.
        /// </summary>
        /// <param name="frameRate">Frame rate.</param>
        /// <param name="keyframeInterval">Keyframe interval.</param>
        /// <param name="keyframeIntervalFrame">If set to <c>true</c> keyframe interval is computed on frames.</param>
        /// <param name="bitRate">Bit rate.</param>
        public PelcoMjpegCompressionConfig(int? frameRate, int? keyframeInterval, bool keyframeIntervalFrame, int? bitRate)
            : this()
        {
            // A null argument becomes 0, not the default of 30. The unchecked cast turns a
            // negative int into a large uint, for example -1 becomes 4294967295.
            this.FrameRate = (uint)(frameRate.HasValue ? frameRate.Value : 0);
            // The same rules apply: null gives 0, and a negative value wraps to a large uint.
            this.KeyframeInterval = (uint)(keyframeInterval.HasValue ? keyframeInterval.Value : 0);
            this.KeyframeIntervalFrame = keyframeIntervalFrame;
            // Null gives 0, and a negative value wraps to a large uint.
            this.BitRate = (uint)(bitRate.HasValue ? bitRate.Value : 0);
        }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public uint FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the key frame interval.
        /// </summary>
        [XmlElement("KeyInt")]
        public uint KeyframeInterval { get; set; }

        /// <summary>
        /// This value is used by setup client for UI.
        /// </summary>
        [XmlElement("KeyIntFr")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int KeyframeIntervalFrameSerialized { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the keyframe rate is computed in seconds or frames.
        /// </summary>
        [XmlIgnore]
        public bool KeyframeIntervalFrame
        {
            // Any nonzero stored value reads as frames.
            get { return (0 != KeyframeIntervalFrameSerialized); }
            set { KeyframeIntervalFrameSerialized = (value) ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets the bit rate.
        /// </summary>
        [XmlElement("BitRt")]
        public uint BitRate { get; set; }
    }
}
