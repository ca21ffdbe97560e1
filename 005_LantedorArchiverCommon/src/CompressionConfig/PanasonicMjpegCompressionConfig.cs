using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the Panasonic Mjpeg stream configuration.
    /// </summary>
    [XmlRoot("PanasonicMjp")]
    public class PanasonicMjpegCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PanasonicMjpegCompressionConfig"/> class.
        /// </summary>
        public PanasonicMjpegCompressionConfig()
            : base()
        {
            ResolutionX = 320;
            ResolutionY = 240;
            ResolutionXPal = 0;
            // The PAL resolution of 0x0 matches the other Panasonic configs.
            ResolutionYPal = 0;
            IsImageCropped = false;
            OmnicastValue = 16;
            FrameRate = 30;
            // Here ImageQuality is a plain int and is stored under the same "Qtz" element name
            // that the MPEG4 and H264 classes use for an enum.
            ImageQuality = 5;
        }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets of the quality.
        /// </summary>
        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }
    }
}
