using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    /// <summary>
    /// Represents a single Verint camera's video overlay capabilities.
    /// </summary>
    [XmlRoot("SSVideoXmlCapsConfig")]
    public class VerintVideoXmlCapsVideoXmlCaps
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerintVideoXmlCapsVideoXmlCaps" /> class.
        /// </summary>
        public VerintVideoXmlCapsVideoXmlCaps()
        {
            // Zero means no compression mode is recorded, and the input filter starts unsupported.
            SupportedCompressionMode = 0;
            InputFilterSupported = false;
        }

        /// <summary>
        /// Gets or sets the supported compression mode.
        /// </summary>
        /// <value>The supported compression mode.</value>
        [XmlElement("CompressionModeSupp")]
        public uint SupportedCompressionMode { get; set; }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="InputFilterSupported" />.
        /// </remarks>
        [XmlElement("InputFilterSupp")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int InputFilterSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Verint camera supports input filter.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// It's still internally used in the DeviceManager and the DeviceEditActivator.
        /// </remarks>
        [XmlIgnore]
        public bool InputFilterSupported
        {
            // Any nonzero InputFilterSupp value reads as true; the setter writes only 0 or 1.
            get { return InputFilterSupportedSerializable != 0; }
            set { InputFilterSupportedSerializable = value ? 1 : 0; }
        }
    }
}
