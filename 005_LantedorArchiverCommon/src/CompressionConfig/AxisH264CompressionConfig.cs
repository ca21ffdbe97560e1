namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.ComponentModel;
    using System.Xml.Serialization;
    using Lantedor.Archiver.Common.Enums;

    /// <summary>
    /// Represents the XML configuration for the H.264 codec of the AXIS
    /// </summary>
    [XmlRoot("AxisH264")]
    public class AxisH264CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AxisH264CompressionConfig" /> class.
        /// </summary>
        public AxisH264CompressionConfig()
        {
            // The defaults are 352x240 for NTSC and 352x288 for PAL.
            this.ResolutionX = 352;
            this.ResolutionY = 240;
            this.ResolutionXPal = 352;
            this.ResolutionYPal = 288;
            this.IsImageCropped = false;
            this.OmnicastValue = 2;

            this.FrameRate = 30;
            // This means 4 seconds, because the measure is set to Seconds on the next line.
            this.KeyFrameInterval = 4;
            this.KeyFrameIntervalMesure = KeyFrameIntervalMesure.Seconds;
            this.ImageQuality = 50;
            // Bitrate, the TgtBrt element, is not set and stays 0.
            this.BitrateMode = BitRateMode.Variable;
            // A cap of 0 means unlimited, as documented on BitRateCap.
            this.BitRateCap = 0;
            this.BitrateModePriority = BitRateModePriority.Framerate;
            // Palette and H264Profile start empty rather than null, so both are always serialized
            // as elements.
            this.Palette = string.Empty;
            this.H264Profile = string.Empty;
        }

        #region Properties
        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        /// <value>The frame rate.</value>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the key frame interval.
        /// </summary>
        /// <value>The key frame interval.</value>
        [XmlElement("KFI")]
        public int KeyFrameInterval { get; set; }
        
        /// <summary>
        /// Gets or sets the key frame interval frame serialized.
        /// </summary>
        /// <value>The key frame interval frame serialized.</value>
        [XmlElement("KeyIntFr")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int KeyframeIntervalFrameSerialized { get; set; }
        
        /// <summary>
        /// Gets or sets the key frame interval mesure.
        /// </summary>
        /// <value>The key frame interval mesure.</value>
        [XmlIgnore]
        public KeyFrameIntervalMesure KeyFrameIntervalMesure
        {
            // Only 0 means seconds. Any other stored value reads as Images.
            get
            {
                return this.KeyframeIntervalFrameSerialized == 0 ? KeyFrameIntervalMesure.Seconds : KeyFrameIntervalMesure.Images;
            }

            // Seconds is written as 0 and every other measure as 1.
            set
            {
                this.KeyframeIntervalFrameSerialized = value == KeyFrameIntervalMesure.Seconds ? 0 : 1;
            }
        }

        /// <summary>
        /// Gets or sets the axis bitrate mode priority.
        /// </summary>
        /// <value>The axis bitrate mode priority.</value>
        /// <returns>A <see cref="AxisBitRateModePriority"/> value.</returns>
        [XmlIgnore]
        public AxisBitRateModePriority AxisBitrateModePriority
        {
            // This getter maps the general priority enum onto the Axis enum. Any value not listed,
            // including Framerate, falls back to Framerate.
            get
            {
                AxisBitRateModePriority result;
                switch (this.BitrateModePriority)
                {
                    case BitRateModePriority.None:
                        result = AxisBitRateModePriority.None;
                        break;

                    case BitRateModePriority.ImageQuality:
                        result = AxisBitRateModePriority.ImageQuality;
                        break;

                    case BitRateModePriority.Framerate:
                    default:
                        result = AxisBitRateModePriority.Framerate;
                        break;
                }

                return result;
            }

            // This setter maps the Axis enum back onto the general one. Unlisted values become
            // Framerate, so the round trip never fails.
            set
            {
                switch (value)
                {
                    case AxisBitRateModePriority.None:
                        this.BitrateModePriority = BitRateModePriority.None;
                        break;

                    case AxisBitRateModePriority.ImageQuality:
                        this.BitrateModePriority = BitRateModePriority.ImageQuality;
                        break;

                    case AxisBitRateModePriority.Framerate:
                    default:
                        this.BitrateModePriority = BitRateModePriority.Framerate;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the image quality.
        /// </summary>
        /// <value>The image quality.</value>
        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }

        /// <summary>
        /// Gets or sets the bitrate mode.
        /// </summary>
        /// <value>The bitrate mode.</value>
        [XmlElement("BrtMd")]
        public BitRateMode BitrateMode { get; set; }

        /// <summary>
        /// Gets or sets the target bitrate.
        /// </summary>
        /// <value>The target bitrate.</value>
        [XmlElement("TgtBrt")]
        public int Bitrate { get; set; }

        /// <summary>
        /// Gets or sets the bit rate cap. Set to 0 = unlimited, Set to -1 = not available.
        /// </summary>
        /// <value>The bit rate cap.</value>
        [XmlElement("MaxBitrate")]
        public int BitRateCap { get; set; }

        /// <summary>
        /// Gets or sets the bitrate mode priority.
        /// </summary>
        /// <value>The bitrate mode priority.</value>
        [XmlElement("BrtMdPty")]
        public BitRateModePriority BitrateModePriority { get; set; }

        /// <summary>
        /// Gets or sets the palette.
        /// </summary>
        /// <value>The palette.</value>
        [XmlElement("Pal")]
        public string Palette { get; set; }

        /// <summary>
        /// Gets or sets H264 profile
        /// </summary>
        /// <value>H264 profile</value>
        [XmlElement("H264Profile")]
        public string H264Profile { get; set; }
        #endregion
    }
}
