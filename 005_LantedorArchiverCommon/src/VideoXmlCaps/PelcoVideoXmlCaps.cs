using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    /// <summary>
    /// Represents a single Pelco camera's pan-tilt configuration capabilities.
    /// </summary>
    [XmlRoot("PelcoVideoXmlCaps")]
    public class PelcoVideoXmlCaps
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PelcoVideoXmlCaps" /> class.
        /// </summary>
        public PelcoVideoXmlCaps()
        {
            // Pan-tilt configuration starts unsupported, and the palette list starts empty rather
            // than null.
            PTZConfigurationSupported = false;
            PaletteList = string.Empty;
        }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="PTZConfigurationSupported" />.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("PTZConfigurationSupp")]
        public int PTZConfigurationSupp { get; set; }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="PTZSupported" />.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("PTZSupp")]
        public int? PTZSupp { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Pelco camera's pan-tilt configuration is supported.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// It's still internally used in the DeviceManager and the DeviceEditActivator.
        /// </remarks>
        [XmlIgnore]
        public bool PTZConfigurationSupported
        {
            // A missing PTZConfigurationSupp element deserializes as 0, which reads as
            // unsupported.
            get { return PTZConfigurationSupp != 0; }
            set { PTZConfigurationSupp = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Pelco camera supports pan-tilt.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// It's still internally used in the DeviceManager and the DeviceEditActivator.
        /// </remarks>
        [XmlIgnore]
        public bool PTZSupported
        {
            get 
            {
                // A null PTZSupp means the caps XML had no PTZSupp element. In that case pan-tilt
                // support falls back to the configuration flag.
                if (PTZSupp == null)
                {
                    return PTZConfigurationSupported;
                }

                return PTZSupp.Value != 0 || !PTZSupp.HasValue;
            }
            // Setting this always replaces the null, so from then on the getter stops falling back
            // to PTZConfigurationSupported.
            set { PTZSupp = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets the palette list.
        /// </summary>
        /// <value>The palette list.</value>
        [XmlElement("PalList")]
        public string PaletteList { get; set; }
    }
}
