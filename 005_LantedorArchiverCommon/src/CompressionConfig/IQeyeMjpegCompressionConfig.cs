using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the Mjpeg compression config.
    /// </summary>
    [XmlRoot("MJPEG")]
    public class IQeyeMjpegCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IQeyeMjpegCompressionConfig"/> class.
        /// </summary>
        public IQeyeMjpegCompressionConfig()
            : base()
        {
            // This class sets no resolution or OmnicastValue, so those values come from the base
            // constructor.
            Framerate = 15;
            DownSampling = 1;
        }

        /// <summary>
        /// Gets or sets the framerate.
        /// </summary>
        [XmlElement("Fr")]
        public int Framerate { get; set; }

        /// <summary>
        /// Gets or sets the down sampling.
        /// </summary>
        [XmlElement("Ds")]
        public int DownSampling { get; set; }
    }
}
