namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The Mpeg4 root element name ties stored XML to this type.
    /// </summary>
    [XmlRoot("Mpeg4")]
    public class GenericMpeg4CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericMpeg4CompressionConfig"/> class.
        /// </summary>
        public GenericMpeg4CompressionConfig()
        {
            // Only the frame rate is set; the base values are left untouched.
            this.FrameRate = 30;
        }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public UInt32 FrameRate { get; set; }
    }
}
