namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.Xml.Serialization;

    /// <summary>
    /// This class represents the configuration of a transcoded video stream for the VCS M-JPEG codec.
    /// </summary>
    [XmlRoot("VCSMJPEG")]
    public class VCSMJPEGCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VCSMJPEGCompressionConfig"/> class.
        /// </summary>
        public VCSMJPEGCompressionConfig()
        {
            this.ResolutionX = 320;
            this.ResolutionY = 240;
            // A PAL size of zero is stored here, unlike the other codecs, which give a real PAL
            // resolution.
            ResolutionXPal = 0;
            ResolutionYPal = 0;
            OmnicastValue = 16;
            IsImageCropped = false;
            // Defaults are 30 fps at quality 50 for a 320x240 stream.
            this.Framerate = 30;
            this.ImageQuality = 50;
        }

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
    }
}
