namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// This class represents the configuration of a transcoded video stream for the Generic H.264 codec.
    /// </summary>
    [XmlRoot("H264")]
    public class GenericH264CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericH264CompressionConfig"/> class.
        /// </summary>
        public GenericH264CompressionConfig()
        {
            // Only the frame rate is set; resolution and the other base values keep whatever the
            // base class gives them.
            this.FrameRate = 30;
        }

        /// <summary>
        /// Gets or sets the frames per second value.
        /// </summary>
        [XmlElement("Frt")]
        public UInt32 FrameRate { get; set; }
    }
}
