using System.ComponentModel;
using System.Xml.Serialization;
using Lantedor.Archiver.Common.UnitXmlConfig;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the Sony Mjpeg compression config
    /// </summary>
    [XmlRoot("SonyMjp")]
    public class SonyMjpegCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Minimum bitrate bandwidth.
        /// </summary>
        [XmlIgnore]
        public static int MinimumBitrateBandwidth = 500;
        /// <summary>
        /// Maximum bitrate bandwidth.
        /// </summary>
        [XmlIgnore]
        public static int MaximumBitrateBandwidth = 8000;
        /// <summary>
        /// Initializes a new instance of the <see cref="SonyMjpegCompressionConfig"/> class.
        /// </summary>
        public SonyMjpegCompressionConfig()
            : base()
        {
            // The PAL resolution of 0x0 matches the other Sony configs.
            ResolutionX = 320;
            ResolutionY = 240;
            ResolutionXPal = 0;
            ResolutionYPal = 0;
            IsImageCropped = false;
            OmnicastValue = 16;
            FrameRate = 30;
            // The quality default of 50 differs from the Sony MPEG4 and H264 defaults of 8.
            ImageQuality = 50;

            // CBR is off and stored as 0. A BitRateCap of 0 is the default, with no cap value set.
            CbrEnabledSerializable = 0;
            BitRate = 512;
            BitRateCap = 0;
        }
        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the quality.
        /// </summary>
        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }

        /// <summary>
        /// Gets or sets the CBR enabled status.
        /// </summary>
        [XmlElement("Cbr")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int CbrEnabledSerializable { get; set; }

        /// <summary>
        /// Gets or sets the bit rate.
        /// </summary>
        [XmlElement("Brt")]
        public int BitRate { get; set; }

        /// <summary>
        /// Gets or sets the bit rate cap.
        /// </summary>
        [XmlElement("MaxBitrate")]
        public int BitRateCap { get; set; }

        /// <summary>
        /// Gets or sets the CBR enabled status.
        /// </summary>
        [XmlIgnore]
        public bool CbrEnabled
        {
            get { return CbrEnabledSerializable != 0; }
            set { CbrEnabledSerializable = (value) ? 1 : 0; }
        }
    }
}
