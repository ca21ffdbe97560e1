using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    /// <summary>
    /// Represents a single Sony camera's coax-bus transmission capabilities.
    /// </summary>
    [XmlRoot("SonyVideoXmlCaps")]
    public class SonyVideoXmlCapsVideoXmlCaps
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SonyVideoXmlCapsVideoXmlCaps" /> class.
        /// </summary>
        public SonyVideoXmlCapsVideoXmlCaps()
        {
            // The resolution list starts empty rather than null, so callers can split it without a
            // null check.
            SupportedResolutions = string.Empty;
            HasCoax = false;
        }

        /// <summary>
        /// Gets or sets the supported resolutions.
        /// </summary>
        /// <value>The supported resolutions.</value>
        [XmlElement("SuppRes")]
        public string SupportedResolutions { get; set; }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="HasCoax" />.
        /// </remarks>
        [XmlElement("HasCoax")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int HasCoaxSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Sony camera has coax-bus transmission.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// It's still internally used in the DeviceManager and the DeviceEditActivator.
        /// </remarks>
        [XmlIgnore]
        public bool HasCoax
        {
            // Any nonzero serialized value means the camera has coax; the setter writes only 0 or
            // 1.
            get { return HasCoaxSerializable != 0; }
            set { HasCoaxSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="TamperingSupported" />.
        /// </remarks>
        [XmlElement("TamperingSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int TamperingSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Sony camera supports tampering events.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// It's still internally used in the DeviceManager and the DeviceEditActivator.
        /// </remarks>
        [XmlIgnore]
        public bool TamperingSupported
        {
            // Tampering support is stored as an int in XML. Any nonzero value reads as true.
            get { return TamperingSupportedSerializable != 0; }
            set { TamperingSupportedSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="VmfSupported" />.
        /// </remarks>
        [XmlElement("VmfSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int VmfSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Sony camera supports VMF events.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// It's still internally used in the DeviceManager and the DeviceEditActivator.
        /// </remarks>
        [XmlIgnore]
        public bool VmfSupported
        {
            // VMF support maps nonzero to true, and the setter always writes 0 or 1.
            get { return VmfSupportedSerializable != 0; }
            set { VmfSupportedSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="WdrSupported" />.
        /// </remarks>
        [XmlElement("WdrSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int WdrSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Sony camera supports WDR setting.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// It's still internally used in the DeviceManager and the DeviceEditActivator.
        /// </remarks>
        [XmlIgnore]
        public bool WdrSupported
        {
            // WDR support maps nonzero to true, and the setter always writes 0 or 1.
            get { return WdrSupportedSerializable != 0; }
            set { WdrSupportedSerializable = value ? 1 : 0; }
        }
    }
}
