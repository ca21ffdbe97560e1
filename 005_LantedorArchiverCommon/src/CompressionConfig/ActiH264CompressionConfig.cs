namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represent the XML configuration for the H.264 codec of the ActiCAM 
    /// </summary>
    [XmlRoot("ActiH264")]
    public class ActiH264CompressionConfig : VideoCompressionBaseXml
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiH264CompressionConfig" /> class.
        /// </summary>
        public ActiH264CompressionConfig()
        {
            // The NTSC default is 352x240 and the PAL default is 352x288.
            ResolutionX = 352;
            ResolutionY = 240;
            ResolutionXPal = 352;
            ResolutionYPal = 288;
            IsImageCropped = false;
            // BitRate holds 1024 by default, within the documented 9k to 4m range. The unit is not
            // stated in the code.
            BitRate = 1024;
            // The default of 30 is the NTSC maximum. For PAL, whose limit is 25, this default
            // exceeds the range documented on FrameRate.
            FrameRate = 30;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets bit rate (9k to 4m)
        /// </summary>
        /// <value>bit rate</value>
        [XmlElement("Brt")]
        public uint BitRate { get; set; }

        /// <summary>
        /// Gets or sets frame rate (ntsc 0 to 30, pal 0 to 25)
        /// </summary>
        /// <value>frame rate</value>
        [XmlElement("Frt")]
        public uint FrameRate { get; set; }
        #endregion
    }
}
