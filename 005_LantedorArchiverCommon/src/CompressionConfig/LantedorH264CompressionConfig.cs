namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.ComponentModel;
    using System.Xml.Serialization;
    using Lantedor.Archiver.Common.Enums;

    /// <summary>
    /// This class represents the configuration of a transcoded video stream for the H.264 codec.
    /// </summary>
    [XmlRoot("H264")]
    public class LantedorH264CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LantedorH264CompressionConfig"/> class.
        /// </summary>
        public LantedorH264CompressionConfig()
        {
            // NTSC 352x240 and PAL 352x288 defaults at 512 Kbps.
            this.ResolutionX = 352;
            this.ResolutionY = 240;
            this.ResolutionXPal = 352;
            this.ResolutionYPal = 288;
            this.IsImageCropped = false;
            this.OmnicastValue = 2;
            this.FrameRate = 30;
            this.Bitrate = 512;
            // Means a keyframe every 4 seconds while the measure is Seconds.
            this.KeyFrameInterval = 4;
            this.KeyFrameIntervalMesure = KeyFrameIntervalMesure.Seconds;
            // With frame rate priority the encoder favours fps over quality.
            this.Quality = 80;
            this.VariableBitrate = false;
            this.BitRateModePriority = BitRateModePriority.Framerate;
            this.H264Profile = AvcProfile.Main;
        }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the bit rate.
        /// </summary>
        [XmlElement("Kbps")]
        public int Bitrate { get; set; }

        /// <summary>
        /// Gets or sets the keyframe interval.
        /// </summary>
        [XmlElement("KFI")]
        public int KeyFrameInterval { get; set; }

        /// <summary>
        /// Gets or sets the serialization value of the keyframe interval mesure.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] // granted for Serialization only
        [XmlElement("KeyIntFr")]
        public int KeyframeIntervalFrameSerialized { get; set; }

        /// <summary>
        /// Gets or sets the mesure used to determine the keyframe interval
        /// </summary>
        [XmlIgnore]
        // Serialized by KeyframeIntervalFrameSerialized
        public KeyFrameIntervalMesure KeyFrameIntervalMesure
        {
            get
            {
                // Zero means seconds and any non-zero value means images.
                return this.KeyframeIntervalFrameSerialized == 0
                    ? KeyFrameIntervalMesure.Seconds
                    : KeyFrameIntervalMesure.Images;
            }

            set
            {
                // Only 0 or 1 is ever written.
                this.KeyframeIntervalFrameSerialized = value == KeyFrameIntervalMesure.Seconds ? 0 : 1;
            }
        }

        /// <summary>
        /// Gets or sets the quality.
        /// </summary>
        [XmlElement("Qua")]
        public int Quality { get; set; }

        /// <summary>
        /// Gets or sets the serialization value of VariableBitRate.
        /// </summary>
        [XmlElement(@"VBR")]
        public int VariableBitRateSerialized { get; set; }

        /// <summary>
        /// Gets or sets a boolean that indicates if the variable bit rate is selected.
        /// </summary>
        [XmlIgnore] // Serialized by VariableBitRateSerialized
        public bool VariableBitrate
        {
            get
            {
                // Any non-zero stored value reads as true.
                return this.VariableBitRateSerialized != 0;
            }

            set
            {
                // True is stored as 1 and false as 0.
                this.VariableBitRateSerialized = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the initialization flag.
        /// </summary>
        [XmlElement("Init")]
        public int InitializedSerialized { get; set; }

        /// <summary>
        /// Gets or sets boolean that indicates if the configuration was initialized.
        /// </summary>
        [XmlIgnore] // Serialized by InitializedSerialized
        public bool Initialized
        {
            get
            {
                // Not set by the constructor, so a new configuration reads as not initialized.
                return this.InitializedSerialized != 0;
            }

            set
            {
                this.InitializedSerialized = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the serialization value of the BitRateModePriority.
        /// </summary>
        [XmlElement(@"BRMdPr")]
        public string BitRateModePrioritySerialized { get; set; }

        /// <summary>
        /// Gets or sets a <see cref="BitRateModePriority"/> that indicates if the framerate or image quality is selected.
        /// </summary>
        [XmlIgnore] // Serialized by BitRateModePrioritySerialized
        public BitRateModePriority BitRateModePriority
        {
            get
            {
                // Only the exact string "fps" means Framerate; null, a missing element or any
                // other text reads as ImageQuality.
                return this.BitRateModePrioritySerialized == "fps"
                       ? BitRateModePriority.Framerate
                       : BitRateModePriority.ImageQuality;
            }

            set
            {
                // Only "fps" or "quality" is ever written.
                this.BitRateModePrioritySerialized = value == BitRateModePriority.Framerate ? "fps" : "quality";
            }
        }

        /// <summary>
        /// Gets or sets the AVC profile.
        /// </summary>
        [XmlElement("H264Profile")]
        public AvcProfile H264Profile { get; set; }
    }

    /// <summary>
    /// This class represents the configuration of a transcoded video stream for the Mjpeg codec.
    /// </summary>
    [XmlRoot("Mjpeg")]
    public class LantedorMjpegCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LantedorMjpegCompressionConfig"/> class.
        /// </summary>
        public LantedorMjpegCompressionConfig()
        {
            // Defaults match the H.264 class: NTSC 352x240, PAL 352x288, 30 fps at 512 Kbps.
            this.ResolutionX = 352;
            this.ResolutionY = 240;
            this.ResolutionXPal = 352;
            this.ResolutionYPal = 288;
            this.IsImageCropped = false;
            this.OmnicastValue = 2;
            this.FrameRate = 30;
            this.ImageQuality = 80;
            this.Bitrate = 512;
            this.VariableBitrate = false;
            this.BitRateModePriority = BitRateModePriority.Framerate;
        }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the image quality.
        /// </summary>
        [XmlElement("Qua")]
        public int ImageQuality { get; set; }

        /// <summary>
        /// Gets or sets the initialization flag.
        /// </summary>
        [XmlElement("Init")]
        public int InitializedSerialized { get; set; }

        /// <summary>
        /// Gets or sets boolean that indicates if the configuration was initialized.
        /// </summary>
        [XmlIgnore] // Serialized by InitializedSerialized
        public bool Initialized
        {
            get
            {
                // Not set by the constructor, so a new configuration reads as not initialized.
                return this.InitializedSerialized != 0;
            }

            set
            {
                this.InitializedSerialized = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the bit rate.
        /// </summary>
        [XmlElement("Kbps")]
        public int Bitrate { get; set; }

        /// <summary>
        /// Gets or sets the serialization value of VariableBitRate.
        /// </summary>
        [XmlElement(@"VBR")]
        public int VariableBitRateSerialized { get; set; }

        /// <summary>
        /// Gets or sets a boolean that indicates if the variable bit rate is selected.
        /// </summary>
        [XmlIgnore] // Serialized by VariableBitRateSerialized
        public bool VariableBitrate
        {
            get
            {
                // Any non-zero stored value reads as true.
                return this.VariableBitRateSerialized != 0;
            }

            set
            {
                this.VariableBitRateSerialized = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the serialization value of the BitRateModePriority.
        /// </summary>
        [XmlElement(@"BRMdPr")]
        public string BitRateModePrioritySerialized { get; set; }

        /// <summary>
        /// Gets or sets a <see cref="BitRateModePriority"/> that indicates if the framerate or image quality is selected.
        /// </summary>
        [XmlIgnore] // Serialized by BitRateModePrioritySerialized
        public BitRateModePriority BitRateModePriority
        {
            get
            {
                // Only the exact string "fps" means Framerate; null or any other text reads as
                // ImageQuality.
                return this.BitRateModePrioritySerialized == "fps"
                       ? BitRateModePriority.Framerate
                       : BitRateModePriority.ImageQuality;
            }

            set
            {
                // Only "fps" or "quality" is ever written.
                this.BitRateModePrioritySerialized = value == BitRateModePriority.Framerate ? "fps" : "quality";
            }
        }
    }
}
