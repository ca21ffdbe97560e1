using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    /// <summary>
    /// Represents a configuration of a single panasonic camera's overlays.
    /// </summary>
    [XmlRoot("PanasonicVideoXMLCfg")]
    public class PanasonicVideoXmlConfigVideoXmlConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PanasonicVideoXmlConfigVideoXmlConfig" /> class.
        /// </summary>
        public PanasonicVideoXmlConfigVideoXmlConfig()
        {
            // Digital zoom starts on, and VIQS starts off because its stream mask is 0.
            this.DigitalZoomEnabled = true;
            this.PtzMode = 0;
            this.ViqsH264StreamMask = 0;
            this.ViqsAreaUpperLeftX = 0;
            this.ViqsAreaUpperLeftY = 0;
            // The default VIQS area runs from (0,0) to (128,128).
            this.ViqsAreaLowerRightX = 128;
            this.ViqsAreaLowerRightY = 128;
            // Zero means no rotation. Only values that are multiples of 90 degrees are described.
            this.ImageRotation = 0;
        }

        /// <summary>
        /// Enables or disables the Digital Zoom Function.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// </remarks>
        [XmlIgnore]
        public bool DigitalZoomEnabled
        {
            get
            {
                return DigitalZoomEnabledSerializable != 0;
            }

            set
            {
                DigitalZoomEnabledSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="DigitalZoomEnabled" />.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("DigitalZoom")]
        public int DigitalZoomEnabledSerializable { get; set; }

        /// <summary>
        /// Eanbles or disables PTZ with IPIX rotation 
        /// </summary>
        [XmlElement("PtzMode")]
        public uint PtzMode { get; set; }

        /// <summary>
        /// Indicates what stream the VIQS settings will be applied. If set to 0, VIQS is disabled.
        /// </summary>
        [XmlElement("VIQSH264StreamMask")]
        public int ViqsH264StreamMask { get; set; }

        /// <summary>
        /// Gets or sets the VIQS area upper left x.
        /// </summary>
        /// <value>The VIQS area upper left x.</value>
        [XmlElement("VIQSAreaUpperLeftX")]
        public int ViqsAreaUpperLeftX { get; set; }

        /// <summary>
        /// Gets or sets the VIQS area upper left y.
        /// </summary>
        /// <value>The VIQS area upper left y.</value>
        [XmlElement("VIQSAreaUpperLeftY")]
        public int ViqsAreaUpperLeftY { get; set; }

        /// <summary>
        /// Gets or sets the VIQS area lower right x.
        /// </summary>
        /// <value>The VIQS area lower right x.</value>
        [XmlElement("VIQSAreaLowerRightX")]
        public int ViqsAreaLowerRightX { get; set; }

        /// <summary>
        /// Gets or sets the VIQS area lower right y.
        /// </summary>
        /// <value>The VIQS area lower right y.</value>
        [XmlElement("VIQSAreaLowerRightY")]
        public int ViqsAreaLowerRightY { get; set; }

        /// <summary>
        /// Rotates image by multiple of 90 degrees. A value of 1 rotates by 90 and a value of 3 rotates by 270 degrees.
        /// </summary>
        [XmlElement("ImageRotation")]
        public int ImageRotation { get; set; }
    }
}
