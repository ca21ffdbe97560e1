namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.Xml.Serialization;

    /// <summary>
    /// This class represents the configuration of a transcoded video stream for the Generic JPEG codec.
    /// </summary>
    [XmlRoot("JPEG")]
    public class GenericJPEGCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericJPEGCompressionConfig"/> class.
        /// </summary>
        public GenericJPEGCompressionConfig()
        {
            // The default is 10 fps, lower than the 30 used by the other generic codecs.
            this.FrameRate = 10;
        }

        /// <summary>
        /// Gets or sets the frames per second value.
        /// </summary>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }
    }
}
