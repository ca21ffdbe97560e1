using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class contains information necessary to describe the GE-Wavelet compression. 
    /// Currently Lantedor IP Encoder support the GE-Wavelet compression.
    /// </summary>
    [XmlRoot("GEWvlt")]
    public class GEWaveletCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GEWaveletCompressionConfig"/> class.
        /// </summary>
        public GEWaveletCompressionConfig()
            : base()
        {
            // Only the frame rate is set here. Resolution, OmnicastValue and the other inherited
            // values keep whatever the base constructor assigns.
            FrameRate = 30;
        }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public uint FrameRate { get; set; }
    }
}
