namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represents the XML configuration for the JPEG codec of the AXIS
    /// </summary>
    [XmlRoot("AxisJp")]
    public class AxisJPEGCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AxisJPEGCompressionConfig" /> class.
        /// </summary>
        public AxisJPEGCompressionConfig()
        {
            // The default resolution is 320x240 with no PAL variant.
            this.ResolutionX = 320;
            this.ResolutionY = 240;
            this.ResolutionXPal = 0;
            this.ResolutionYPal = 0;
            this.IsImageCropped = false;
            this.OmnicastValue = 16;
            this.FrameRate = 30;
            // The default quality of 70 is higher than the default of 50 used by the Axis H.264
            // config.
            this.ImageQuality = 70;
            // Palette starts empty, so it is always written as an element.
            this.Palette = string.Empty;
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
        /// Gets or sets the palette.
        /// </summary>
        /// <value>The palette.</value>
        [XmlElement("Pal")]
        public string Palette { get; set; }
        #endregion
    }
}
