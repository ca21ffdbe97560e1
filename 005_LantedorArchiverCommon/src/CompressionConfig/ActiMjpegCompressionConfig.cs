namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represent the XML configuration for the MJPEG codec of the ActiCAM 
    /// </summary>
    [XmlRoot("ActiMjp")]
    public class ActiMjpegCompressionConfig : VideoCompressionBaseXml
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiMjpegCompressionConfig" /> class.
        /// </summary>
        public ActiMjpegCompressionConfig()
        {
            ResolutionX = 320;
            ResolutionY = 240;
            // Both PAL resolutions are 0 here, while the Acti H.264 and MPEG-4 configs set
            // 352x288.
            ResolutionXPal = 0;
            ResolutionYPal = 0;
            IsImageCropped = false;
            // The default quality of 50 lies inside the documented 0 to 90 range.
            ImageQuality = 50;
            // 30 is the documented NTSC maximum.
            FrameRate = 30;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets image quality (0% to 90%)
        /// </summary>
        /// <value>image quality </value>
        [XmlElement("Qtz")]
        public uint ImageQuality { get; set; }

        /// <summary>
        /// Gets or sets frame rate (ntsc 0 to 30, pal 0 to 25)
        /// </summary>
        /// <value>frame rate</value>
        [XmlElement("Frt")]
        public uint FrameRate { get; set; }
        #endregion
    }
}
