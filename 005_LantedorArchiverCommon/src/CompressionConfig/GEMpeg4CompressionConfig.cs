using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class represents the configuration of the Mpeg4 video with Gemini hardware encoding.
    /// </summary>
    [XmlRoot("GEMp4")]
    public class GEMpeg4CompressionConfig : VideoCompressionBaseXml
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GEMpeg4CompressionConfig"/> class.
        /// </summary>
        public GEMpeg4CompressionConfig()
        {
            // The NTSC size is 352x240 and the PAL size 352x288.
            this.ResolutionX = 352;
            this.ResolutionY = 240;
            this.ResolutionXPal = 352;
            this.ResolutionYPal = 288;
            this.IsImageCropped = false;
            // The bit rate carries no unit in this class; the default is 300.
            this.BitRate = 300;
            this.FrameRate = 30;
            this.VariableBitrate = 0;
            // Defaults favour low latency with no audio, at quantization level 6.
            this.Preset = Preset.LowLatency;
            this.StreamType = StreamType.NoAudio;
            this.ImageQuality = 6;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the bit rate used for this configuration.
        /// </summary>
        [XmlElement("Brt")]
        public int BitRate { get; set; }

        /// <summary>
        /// Gets or sets the image Rate used for this configuration.
        /// </summary>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the variable bitrate used for this configuration.
        /// </summary>
        [XmlElement("VarBrt")]
        public int VariableBitrate { get; set; }

        /// <summary>
        /// Gets or sets the preset used for this configuration.
        /// </summary>
        [XmlElement("Prt")]
        public Preset Preset { get; set; }

        /// <summary>
        /// Gets or sets the stream type.
        /// </summary>
        [XmlElement("StrTp")]
        public StreamType StreamType { get; set; }

        /// <summary>
        /// Gets or sets the image quality- quantization level.
        /// </summary>
        [XmlElement("Qlt")]
        public int ImageQuality { get; set; }

        #endregion
    }
}
