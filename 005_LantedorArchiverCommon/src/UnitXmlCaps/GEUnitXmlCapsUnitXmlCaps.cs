/*
 * Holds a unit's version strings, codec type, feature flags and capacity counts, serialized under
 * the root GEUnitXmlCaps. Feature flags are stored as 0/1 ints for the XML and read through bool
 * wrappers marked XmlIgnore, where any nonzero value means true. Counts and the codec type are raw
 * numbers this class does not interpret.
 */
namespace Lantedor.Archiver.Common.UnitXmlCaps
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    [XmlRoot("GEUnitXmlCaps")]
    public class GEUnitXmlCapsUnitXmlCaps
    {
        /// <summary>
        /// Version strings start empty rather than null, so XmlSerializer writes empty elements for
        /// them instead of omitting them; the other values apply whenever the XML lacks the
        /// element.
        /// </summary>
        public GEUnitXmlCapsUnitXmlCaps()
        {
            this.FpgaVersion = string.Empty;
            this.BootVersion = string.Empty;
            this.MpegVersion = string.Empty;
            this.CodecType = 1;
            this.WebSupported = false;
            this.DecoderSupported = false;
            this.SpeedStreamSupported = false;
            this.NumEncoderSupported = 0;
            this.NumIpCamSupported = 0;
            this.DiskCapacity = 0;
        }

        [XmlElement("FpgaVersion")]
        public string FpgaVersion { get; set; }

        [XmlElement("BootVersion")]
        public string BootVersion { get; set; }

        [XmlElement("MpegVersion")]
        public string MpegVersion { get; set; }

        /// <summary>
        /// Unsigned, so a negative value in the XML fails deserialization; defaults to 1.
        /// </summary>
        [XmlElement("CodecType")]
        public uint CodecType { get; set; }

        [XmlElement("WebSupported"), EditorBrowsable(EditorBrowsableState.Never)]
        public int WebSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool WebSupported
        {
            get
            {
                // Any nonzero stored value, such as 5, reads as true.
                return (this.WebSupportedSerializable != 0);
            }
            set
            {
                this.WebSupportedSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("DecoderSupported"), EditorBrowsable(EditorBrowsableState.Never)]
        public int DecoderSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool DecoderSupported
        {
            get
            {
                return (this.DecoderSupportedSerializable != 0);
            }
            set
            {
                this.DecoderSupportedSerializable = value ? 1 : 0;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("SpeedStreamSupported")]
        public int SpeedStreamSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool SpeedStreamSupported
        {
            get
            {
                return (this.SpeedStreamSupportedSerializable != 0);
            }
            set
            {
                this.SpeedStreamSupportedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Plain signed ints defaulting to 0; this class places no bound on them.
        /// </summary>
        [XmlElement("NumEncoderSupported")]
        public int NumEncoderSupported { get; set; }

        [XmlElement("NumIpCamSupported")]
        public int NumIpCamSupported { get; set; }

        [XmlElement("DiskCapacity")]
        public int DiskCapacity { get; set; }
    }
}
