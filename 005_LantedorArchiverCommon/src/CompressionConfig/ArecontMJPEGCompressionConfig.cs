namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.ComponentModel;
    using System.Xml.Serialization;


    /// <summary>
    /// Represents the XML configuration for the MJPEG codec of the ARECONT camera.
    /// </summary>
    [XmlRoot("ArecontJp")]
    public class ArecontMJPEGCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArecontMJPEGCompressionConfig" /> class.
        /// </summary>
        public ArecontMJPEGCompressionConfig()
        {
            // The default resolution is 640x480 with no PAL variant.
            this.ResolutionX = 640;
            this.ResolutionY = 480;
            this.ResolutionXPal = 0;
            this.ResolutionYPal = 0;
            this.IsImageCropped = false;
            this.OmnicastValue = 21;
            this.FrameRate = 15;
            // Quality 6 is the default. No range is given in this class, unlike Axis, which uses a
            // percentage of 70.
            this.ImageQuality = 6;
            this.CroppingX0 = 0;
            this.CroppingX1 = 0;
            this.CroppingY0 = 0;
            this.CroppingY1 = 0;
            // Setting this through the bool property stores 1 in CropFullRes.
            this.CroppingFullResolution = true;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        /// <value>The frame rate.</value>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the image quality.
        /// </summary>
        /// <value>The image quality.</value>
        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }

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

            // The value is stored as 1 or 0.
            set
            {
                CroppingFullResolutionSerialized = value ? 1 : 0;
            }
        }
        #endregion
    }
}
