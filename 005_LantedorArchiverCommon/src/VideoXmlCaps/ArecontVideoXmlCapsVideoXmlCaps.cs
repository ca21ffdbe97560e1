using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    /// <summary>
    /// Default video capability limits; the XML root name differs from the class name, so renaming
    /// the class does not change the stored element.
    /// </summary>
    [XmlRoot("ArecontVideoXmlCaps")]
    public class ArecontVideoXmlCapsVideoXmlCaps
    {
        /// <summary>
        /// Blue max
        /// </summary>
        [XmlElement("BlueMax")]
        public int BlueMax { get; set; }

        /// <summary>
        /// Blue min
        /// </summary>
        [XmlElement("BlueMin")]
        public int BlueMin { get; set; }

        /// <summary>
        /// Camera support exposure window
        /// </summary>
        [XmlElement("ExposureWindowSupported")]
        public bool ExposureWindowSupported { get; set; }

        /// <summary>
        /// Camera support wdr
        /// </summary>
        [XmlElement("WdrSupported")]
        public bool WdrSupported { get; set; }

        /// <summary>
        /// Gets or sets the exposure window X max.
        /// </summary>
        /// <value>The exposure window X max.</value>
        [XmlElement("ExposureWindowXMax")]
        public uint ExposureWindowXMax { get; set; }

        /// <summary>
        /// Gets or sets the exposure window X min.
        /// </summary>
        /// <value>The exposure window X min.</value>
        [XmlElement("ExposureWindowXMin")]
        public uint ExposureWindowXMin { get; set; }

        /// <summary>
        /// Gets or sets the exposure window Y max.
        /// </summary>
        /// <value>The exposure window Y max.</value>
        [XmlElement("ExposureWindowYMax")]
        public uint ExposureWindowYMax { get; set; }

        /// <summary>
        /// Gets or sets the exposure window Y min.
        /// </summary>
        /// <value>The exposure window Y min.</value>
        [XmlElement("ExposureWindowYMin")]
        public uint ExposureWindowYMin { get; set; }

        /// <summary>
        /// Red max
        /// </summary>
        [XmlElement("RedMax")]
        public int RedMax { get; set; }

        /// <summary>
        /// Red min
        /// </summary>
        [XmlElement("RedMin")]
        public int RedMin { get; set; }

        /// <summary>
        /// Gets or sets the short exposures max.
        /// </summary>
        /// <value>The short exposures max.</value>
        [XmlElement("ShortExposuresMax")]
        public uint ShortExposuresMax { get; set; }

        /// <summary>
        /// Serialized as an XML boolean, true or false, unlike the 0/1 integer flags used
        /// elsewhere.
        /// </summary>
        [XmlElement("ExtendedRotationSupported")]
        public bool ExtendedRotationSupported { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArecontVideoXmlCapsVideoXmlCaps"/> class.
        /// </summary>
        public ArecontVideoXmlCapsVideoXmlCaps()
        {
            // Red and blue ranges are symmetric around zero, from -10 to 10.
            RedMin = -10;
            RedMax = 10;
            BlueMin = -10;
            BlueMax = 10;
            ExposureWindowSupported = true;
            WdrSupported = false;
            ExposureWindowXMin = 0;
            ExposureWindowYMin = 0;
            // The exposure window spans 0 to 1280 on X and 0 to 1024 on Y; nothing here checks
            // that min does not exceed max.
            ExposureWindowXMax = 1280;
            ExposureWindowYMax = 1024;
            ShortExposuresMax = 80;
            ExtendedRotationSupported = false;
        }
    } 
}
