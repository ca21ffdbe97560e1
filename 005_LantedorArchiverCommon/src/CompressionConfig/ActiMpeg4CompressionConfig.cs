namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represent the XML configuration for the MPEG-4 codec of the ACTi CAM
    /// </summary>
    [XmlRoot("ActiMp4")]
    public class ActiMpeg4CompressionConfig : VideoCompressionBaseXml
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiMpeg4CompressionConfig" /> class. 
        /// </summary>
        public ActiMpeg4CompressionConfig()
        {
            // This uses the same NTSC and PAL defaults as ActiH264, 352x240 and 352x288.
            ResolutionX = 352;
            ResolutionY = 240;
            ResolutionXPal = 352;
            ResolutionYPal = 288;
            IsImageCropped = false;
            // Unlike ActiH264, this config sets Omni to 2 explicitly. ActiH264 leaves it at the
            // int default of 0.
            OmnicastValue = 2;
            // BitRate and FrameRate are signed int here, while ActiH264 uses uint for the same
            // elements.
            BitRate = 1024;
            FrameRate = 30;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the bit rate (9k to 4m)
        /// </summary>
        /// <value>bit rate</value>
        [XmlElement("Brt")]
        public int BitRate { get; set; }

        /// <summary>
        /// Gets or sets the frame rate (ntsc 0 to 30, pal 0 to 25)
        /// </summary>
        /// <value>frame rate</value>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }
        #endregion        
    }
}
