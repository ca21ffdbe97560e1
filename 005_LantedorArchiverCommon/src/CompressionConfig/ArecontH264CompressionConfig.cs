namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.ComponentModel;
    using System.Xml.Serialization;
    using Lantedor.Archiver.Common.Enums;


    /// <summary>
    /// Represents the XML configuration for the H.264 codec of the ARECONT.
    /// </summary>
    [XmlRoot("ArecontH264")]
    public class ArecontH264CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArecontH264CompressionConfig" /> class.
        /// </summary>
        public ArecontH264CompressionConfig()
        {
            // The default resolution is 1024x768 with no PAL variant, because PAL resolution 0
            // marks it as not set.
            this.ResolutionX = 1024;
            this.ResolutionY = 768;
            this.ResolutionXPal = 0;
            this.ResolutionYPal = 0;
            this.IsImageCropped = false;
            this.OmnicastValue = 48;
            this.FrameRate = 15;
            this.Bitrate = 3000;
            // This means 8 seconds, because the measure on the next line is Seconds, which
            // serializes KeyIntFr as 0.
            this.KeyFrameInterval = 8;
            // The measure must be assigned through this property so that
            // KeyframeIntervalFrameSerialized is set. Assigning the int directly bypasses the
            // mapping.
            this.KeyFrameIntervalMesure = KeyFrameIntervalMesure.Seconds;
            // All four crop edges start at 0 and CroppingFullResolution starts true.
            this.CroppingX0 = 0;
            this.CroppingX1 = 0;
            this.CroppingY0 = 0;
            this.CroppingY1 = 0;
            this.CroppingFullResolution = true;
            // A BitrateLimit of 0 is the default. No meaning for 0 is defined in this class.
            this.BitrateLimit = 0;
            // 50 lies within the documented quantization range of 0 to 75.
            this.Quantization = 50;
        }

        #region Properties
        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        /// <value>The frame rate.</value>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the bitrate.
        /// </summary>
        /// <value>The bitrate.</value>
        [XmlElement("Kbps")]
        public int Bitrate { get; set; }

        /// <summary>
        /// Gets or sets bitrate limit
        /// </summary>
        /// <value>bitrate limit</value>
        [XmlElement("RateLimit")]
        public int BitrateLimit { get; set; }

        /// <summary>
        /// Gets or sets quantization factor (0-75).
        /// </summary>
        /// <value>quantization factor</value>
        [XmlElement("QP")]
        public int Quantization { get; set; }

        /// <summary>
        /// Gets or sets key frame interval
        /// </summary>
        /// <value>key frame interval</value>
        [XmlElement("KFI")]
        public int KeyFrameInterval { get; set; }

        /// <summary>
        /// Gets or sets whether key frame interval is in seconds or frames
        /// </summary>
        /// <value> keyframe interval frame</value>
        [XmlElement("KeyIntFr")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int KeyframeIntervalFrameSerialized { get; set; }

        /// <summary>
        /// Gets or sets cropping X0
        /// </summary>
        /// <value>cropping X0</value>
        [XmlElement("CropX0")]
        public int CroppingX0 { get; set; }

        /// <summary>
        /// Gets or sets cropping X1
        /// </summary>
        /// <value> cropping X1</value>
        [XmlElement("CropX1")]
        public int CroppingX1 { get; set; }

        /// <summary>
        /// Gets or sets cropping Y0
        /// </summary>
        /// <value>cropping Y0</value>
        [XmlElement("CropY0")]
        public int CroppingY0 { get; set; }

        /// <summary>
        /// Gets or sets cropping Y1
        /// </summary>
        /// <value> cropping Y1</value>
        [XmlElement("CropY1")]
        public int CroppingY1 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether full resolution cropping is activated
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [cropping full resolution] is enabled; otherwise, <c>false</c>.
        /// </value>
        [XmlElement("CropFullRes")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int CroppingFullResolutionSerialized { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether full resolution cropping is activated
        /// </summary>
        /// <value>
        /// <c>true</c> if [cropping full resolution] is enabled; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool CroppingFullResolution
        {
            // Any nonzero CropFullRes integer reads as true.
            get
            {
                return CroppingFullResolutionSerialized != 0;
            }

            // The value is stored as 1 or 0 in the CropFullRes element.
            set
            {
                CroppingFullResolutionSerialized = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the key frame interval mesure.
        /// </summary>
        /// <value>The key frame interval mesure.</value>
        [XmlIgnore]
        public KeyFrameIntervalMesure KeyFrameIntervalMesure
        {
            // Only 0 means seconds. Any other stored value, such as 1 or 2, reads as Images.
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
        #endregion
    }
}
