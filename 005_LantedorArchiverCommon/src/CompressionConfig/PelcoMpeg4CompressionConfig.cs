using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the Pelco MPEG4 compression config
    /// </summary>
    [XmlRoot("PelcoMp4")]
    public class PelcoMPEG4CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PelcoMPEG4CompressionConfig"/> class.
        /// </summary>
        public PelcoMPEG4CompressionConfig()
            : base()
        {
            ResolutionX = 704;
            ResolutionY = 480;
            ResolutionXPal = 704;
            ResolutionYPal = 576;
            IsImageCropped = false;
            OmnicastValue = 6;
            // The default is 6 fps with a key frame every 3 images, which is one key frame per
            // half second.
            FrameRate = 6;
            KeyframeInterval = 3;
            // Unlike the other Pelco defaults, this stores 1 in KeyframeIntervalFrameSerialized,
            // so the interval is counted in images.
            KeyFrameIntervalMesure = Enums.KeyFrameIntervalMesure.Images;
            BitRate = 750;
            PresetNumber = 3;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PelcoMPEG4CompressionConfig"/> class.
        /// </summary>
        /// <param name="frameRate">Frame rate.</param>
        /// <param name="keyframeInterval">Keyframe interval.</param>
        /// <param name="keyframeIntervalMesure">Keyframe interval mesure.</param>
        /// <param name="bitRate">Bit rate.</param>
        public PelcoMPEG4CompressionConfig(int? frameRate, int? keyframeInterval, Enums.KeyFrameIntervalMesure? keyframeIntervalMesure, int? bitRate)
            : this()
        {
            // This runs after the default constructor, so a null argument gives 0 and the 6 fps
            // default is lost.
            this.FrameRate = frameRate.HasValue ? frameRate.Value : 0;
            this.KeyframeInterval = keyframeInterval.HasValue ? keyframeInterval.Value : 0;
            // A null measure gives Seconds, even though the parameterless default is Images. A
            // null here changes how KeyframeInterval is interpreted.
            this.KeyFrameIntervalMesure = keyframeIntervalMesure.HasValue ? keyframeIntervalMesure.Value : Enums.KeyFrameIntervalMesure.Seconds;
            // A null bit rate gives 0, replacing the default of 750. PresetNumber keeps its
            // default of 3.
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

        /// <summary>
        /// Gets or sets the bit rate.
        /// </summary>
        [XmlElement("BitRt")]
        public int BitRate { get; set; }

        /// <summary>
        /// Gets or sets the preset number.
        /// </summary>
        [XmlElement("PresetNb")]
        public int PresetNumber { get; set; }
    }
}
