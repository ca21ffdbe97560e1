namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.Xml.Serialization;
    using Lantedor.Archiver.Common.Enums;

    /// <summary>
    /// This class represents the configuration of a transcoded video stream for the VCS MPEG-2 codec.
    /// </summary>
    [XmlRoot("VCSMp2")]
    public class VCSMPEG2CompressionConfig : VideoCompressionBaseXml
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VCSMPEG2CompressionConfig"/> class.
        /// </summary>
        public VCSMPEG2CompressionConfig()
        {
            // The NTSC size is 704x480 and the PAL size 704x576; the two are picked separately.
            this.ResolutionX = 704;
            this.ResolutionY = 480;
            this.ResolutionXPal = 704;
            this.ResolutionYPal = 576;
            this.IsImageCropped = false;
            this.OmnicastValue = 6;
            // The bit rate is in Kbps, so the default is 2 Mbps at a constant rate.
            this.Bitrate = 2000;
            this.Framerate = 30;
            this.SelectedBitRateMode = BitRateMode.Constant;
            this.GroupOfPicture = GroupOfPicture.Ip;
            // The group of pictures is 12 frames with an I/P structure and no B weighting.
            this.GroupOfPictureLength = 12;
            this.BWeight = 0;
            this.StreamingType = Mpeg2StreamingType.Ves;
        }

        #endregion

        /// <summary>
        ///  Gets or sets the bit rate used for this configuration. Measured in Kbps.
        /// </summary>
        [XmlElement("Brt")]
        public int Bitrate { get; set; }

        /// <summary>
        ///  Gets or sets the framerate used for this configuration. Measured in fps.
        /// </summary>
        [XmlElement("Frt")]
        public int Framerate { get; set; }

        /// <summary>
        /// Gets or sets the BitRateMode used for this configuration.
        /// </summary>
        [XmlElement("RtCtrlMd")]
        public BitRateMode SelectedBitRateMode { get; set; }

        /// <summary>
        /// Gets or sets the GroupOfPicture used for this configuration.
        /// </summary>
        [XmlElement("GOPStr")]
        public GroupOfPicture GroupOfPicture { get; set; }

        /// <summary>
        /// Gets or sets the GroupOfPictureLength used for this configuration.
        /// </summary>
        [XmlElement("GOPLgt")]
        public int GroupOfPictureLength { get; set; }

        /// <summary>
        /// Gets or sets the b-weight used for this configuration.
        /// </summary>
        [XmlElement("BWgt")]
        public int BWeight { get; set; }

        /// <summary>
        /// Gets or sets the streaming type used for this configuration.
        /// </summary>
        [XmlElement("StrType")]
        public Mpeg2StreamingType StreamingType { get; set; }
    }
}
