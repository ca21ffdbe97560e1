using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    /// <summary>
    /// Represents a single camera's video overlays capabilities for configuring Panasonic cameras.
    /// </summary>
    [XmlRoot("PanasonicVideoXmlCaps")]
    public class PanasonicVideoXmlCapsVideoXmlCaps
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PanasonicVideoXmlCapsVideoXmlCaps" /> class.
        /// </summary>
        public PanasonicVideoXmlCapsVideoXmlCaps()
        {
            // Default to false
            DigitalZoomSupported = false;
            // Every capability starts unsupported, so a caps record with no element for a feature
            // reads as "not supported".
            PtzModeSupported = false;
            ViqsSupported = false;
            ImageRotationSupported = false;
        }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="DigitalZoomSupported" />.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("DigitalZoom")]
        public int DigitalZoomSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Panasonic camera supports digital zoom.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// It's still internally used in the DeviceManager and the DeviceEditActivator.
        /// </remarks>
        [XmlIgnore]
        public bool DigitalZoomSupported
        {
            // Any nonzero value counts as supported, not only 1. The setter always writes 0 or 1.
            get { return DigitalZoomSupportedSerializable != 0; }
            set { DigitalZoomSupportedSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="PtzModeSupported" />.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("PTZMode")]
        public int PtzModeSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Panasonic camera supports the PTZ mode.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// It's still internally used in the DeviceManager and the DeviceEditActivator.
        /// </remarks>
        [XmlIgnore]
        public bool PtzModeSupported
        {
            // Any nonzero serialized value reads as true. The setter always stores 0 or 1.
            get { return PtzModeSupportedSerializable != 0; }
            set { PtzModeSupportedSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="ViqsSupported" />.
        /// </remarks>
        [XmlElement("VIQS")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int ViqsSupportedSerializable { get; set; }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="ViqsSupportedOnStream2" />.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("VIQSStream2")]
        public int ViqsSupportedOnStream2Serializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Panasonic camera support VIQS (variable image quality definition setting).
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// </remarks>
        [XmlIgnore]
        public bool ViqsSupported
        {
            // The int backing field is what goes into the VIQS element. A nonzero value means VIQS
            // is supported.
            get { return ViqsSupportedSerializable != 0; }
            set { ViqsSupportedSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Panasonic camera support VIQS (variable image quality definition setting) on stream 2.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// </remarks>
        [XmlIgnore]
        public bool ViqsSupportedOnStream2
        {
            // Stream 2 VIQS support is stored apart from ViqsSupported, so each can be set without
            // the other.
            get { return ViqsSupportedOnStream2Serializable != 0; }
            set { ViqsSupportedOnStream2Serializable = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets the VIQS window x max.
        /// </summary>
        /// <value>The VIQS window x max.</value>
        [XmlElement("VIQSWindowXMax")]
        public int ViqsWindowXMax { get; set; }

        /// <summary>
        /// Gets or sets the VIQS window y max.
        /// </summary>
        /// <value>The VIQS window y max.</value>
        [XmlElement("VIQSWindowYMax")]
        public int ViqsWindowYMax { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [camera support image rotation].
        /// </summary>
        /// <value><c>true</c> if [image rotation supported]; otherwise, <c>false</c>.</value>
        [XmlElement("ImageRotation")]
        public bool ImageRotationSupported { get; set; }
    }
}
