namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.ComponentModel;
    using Lantedor.Archiver.Common.Enums;
    using System.Xml.Serialization;

    /// <summary>
    /// Abstract class for all VCS MPEG 4 codecs operations
    /// </summary>
    public abstract class VCSH26XCompressionConfig : VideoCompressionBaseXml
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VCSH26XCompressionConfig"/> class.
        /// </summary>
        protected VCSH26XCompressionConfig()
        {
            // Shared defaults for the MPEG-4 and H.264 subclasses, which add nothing of their own.
            this.ResolutionX = 352;
            this.ResolutionY = 240;
            this.ResolutionXPal = 352;
            this.ResolutionYPal = 288;
            this.IsImageCropped = false;
            this.OmnicastValue = 2;
            this.Bitrate = 600;
            this.Framerate = 30;
            this.ImageQuality = 0;
            this.InputFilterMode = BoschInputFilterMode.Medium;
            // Means a keyframe every 4 seconds while the interval measure is Seconds.
            this.KeyframeInterval = 4;
            this.KeyFrameIntervalMesure = KeyFrameIntervalMesure.Seconds;
            this.BaseOpMode = BoschOperationMode.SD;
            // The maximum bit rate of 7000 Kbps sits well above the 600 Kbps target.
            this.MaximumBitrate = 7000;
        }

        #endregion

        /// <summary>
        ///  Gets or sets the bit rate used for this configuration. Measured in Kbps.
        /// </summary>
        [XmlElement("Brt")]
        public int Bitrate { get; set; }

        /// <summary>
        /// Gets or sets the framerate used for this configuration. Measured in fps.
        /// </summary>
        [XmlElement("Frt")]
        public int Framerate { get; set; }

        /// <summary>
        /// Gets or sets the image quality used for this configuration.
        /// </summary>
        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }
        
        /// <summary>
        /// Gets or sets the serialization value of the input filter mode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] // granted for Serialization only
        [XmlElement("InFlt")]
        public int InputFilterModeSerialized { get; set; }

        /// <summary>
        /// Gets or sets the input filter mode.
        /// </summary>
        [XmlIgnore]
        // Serialized by InputFilterModeSerialized
        public BoschInputFilterMode InputFilterMode
        {
            get
            {
                // The enum is stored as an int; an unknown stored number still casts without error
                // and gives an unnamed enum value.
                return (BoschInputFilterMode)this.InputFilterModeSerialized;
            }

            set
            {
                this.InputFilterModeSerialized = (int)value;
            }
        }

        /// <summary>
        /// Gets or sets the keyframe interval used for this configuration. Measured in seconds or images, depends on KeyFrameIntervalMesure.
        /// </summary>
        [XmlElement("KeyInt")]
        public int KeyframeInterval { get; set; }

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
                // Only 0 or 1 is ever written, even though reading accepts any non-zero value as
                // images.
                this.KeyframeIntervalFrameSerialized = value == KeyFrameIntervalMesure.Seconds ? 0 : 1;
            }
        }

        /// <summary>
        /// Gets or sets the serialization value of the operation mode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] // granted for Serialization only
        [XmlElement("BaseOpMode")]
        public int BaseOpModeSerialized { get; set; }

        /// <summary>
        /// Gets or sets the mode used to encode the video.
        /// </summary>
        [XmlIgnore]
        // Serialized by BaseOpModeSerialized
        public BoschOperationMode BaseOpMode
        {
            get
            {
                // The enum is stored as an int, and any stored number casts without validation.
                return (BoschOperationMode)this.BaseOpModeSerialized;
            }

            set
            {
                this.BaseOpModeSerialized = (int)value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum bitrate used for this configuration. Measured in Kbps.
        /// </summary>
        [XmlElement("MaxBrt")]
        public int MaximumBitrate { get; set; }
    }
}
