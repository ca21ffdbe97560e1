namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// This class represents the configuration of a transcoded video stream for the Generic MJPEG codec.
    /// </summary>
    [XmlRoot("MJPEG")]
    public class GenericMjpegCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericMjpegCompressionConfig"/> class.
        /// </summary>
        public GenericMjpegCompressionConfig()
        {
        }

        /// <summary>
        /// This is a dummy so that we can provide arbitrary information in the XML.
        /// </summary>
        [XmlElement("Dummy")]
        public UInt32 Dummy { get; set; }
    }
}
