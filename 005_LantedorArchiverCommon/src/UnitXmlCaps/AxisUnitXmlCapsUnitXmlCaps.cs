/*
 * Holds the capability flags and limits a unit reports, read from and written to XML under the
 * root AxisUnitXmlCaps. Each yes/no capability is a pair: an int, hidden from the editor, that
 * XmlSerializer writes under its element name, and a bool wrapper marked XmlIgnore that code uses
 * instead. The wrappers read any nonzero int as true and write 1 or 0. Cleanup bounds are plain
 * integers, and SD card details are plain values with no defaults.
 */
namespace Lantedor.Archiver.Common.UnitXmlCaps
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    [XmlRoot("AxisUnitXmlCaps")]
    public class AxisUnitXmlCapsUnitXmlCaps
    {
        /// <summary>
        /// XmlSerializer runs this constructor before reading, so these values survive for any
        /// element the XML lacks; a document without MJPEG still reports MjpegAvailable as true.
        /// SdCardSupported is not set and stays false because its int starts at 0.
        /// </summary>
        public AxisUnitXmlCapsUnitXmlCaps()
        {
            this.BitrateSupported = false;
            this.ConnectionModuleSupported = false;
            this.AudioDuplexModeAvailable = false;
            this.UPnPSupported = false;
            this.MjpegAvailable = true;
            this.ApiVersion = 2;
            this.BonjourSupported = true;
            this.ZeroConfSupported = true;
            this.ExternalPanTiltSupported = false;
            this.CleanupMaxAgeRangeMin = 0;
            this.CleanupMaxAgeRangeMax = 7000;
            this.CleanupLevelRangeMin = 0;
            this.CleanupLevelRangeMax = 99;
            this.DigitalAutoTrackingSupported = false;
            this.ExternalCoaxPtzSupported = false;
        }

        /// <summary>
        /// Element names need not match property names, as with DuplexMd, ExtPT and CoaxialPTZ
        /// below, so renaming a property leaves the XML unchanged while changing an element name
        /// stops existing XML from loading into it.
        /// </summary>
        [XmlElement("BitrateSupported"), EditorBrowsable(EditorBrowsableState.Never)]
        public int BitrateSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool BitrateSupported
        {
            get
            {
                // A stored value such as 2 reads as true here and is saved as 1 once the bool is
                // assigned.
                return (this.BitrateSupportedSerializable != 0);
            }
            set
            {
                this.BitrateSupportedSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("ConnectionModuleSupported"), EditorBrowsable(EditorBrowsableState.Never)]
        public int ConnectionModuleSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool ConnectionModuleSupported
        {
            get
            {
                return (this.ConnectionModuleSupportedSerializable != 0);
            }
            set
            {
                this.ConnectionModuleSupportedSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("DuplexMd"), EditorBrowsable(EditorBrowsableState.Never)]
        public int AudioDuplexModeAvailableSerializable { get; set; }

        [XmlIgnore]
        public bool AudioDuplexModeAvailable
        {
            get
            {
                return (this.AudioDuplexModeAvailableSerializable != 0);
            }
            set
            {
                this.AudioDuplexModeAvailableSerializable = value ? 1 : 0;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("UPnP")]
        public int UPnPSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool UPnPSupported
        {
            get
            {
                return (this.UPnPSupportedSerializable != 0);
            }
            set
            {
                this.UPnPSupportedSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("MJPEG"), EditorBrowsable(EditorBrowsableState.Never)]
        public int MjpegAvailableSerializable { get; set; }

        [XmlIgnore]
        public bool MjpegAvailable
        {
            get
            {
                return (this.MjpegAvailableSerializable != 0);
            }
            set
            {
                this.MjpegAvailableSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Plain integer element that stays 2 when the XML has no API element.
        /// </summary>
        [XmlElement("API")]
        public int ApiVersion { get; set; }

        [XmlElement("Bonjour"), EditorBrowsable(EditorBrowsableState.Never)]
        public int BonjourSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool BonjourSupported
        {
            get
            {
                return (this.BonjourSupportedSerializable != 0);
            }
            set
            {
                this.BonjourSupportedSerializable = value ? 1 : 0;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("ZeroConf")]
        public int ZeroConfSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool ZeroConfSupported
        {
            get
            {
                return (this.ZeroConfSupportedSerializable != 0);
            }
            set
            {
                this.ZeroConfSupportedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Only the element ExtPT appears in the XML; the int and its bool wrapper
        /// ExternalPanTiltSupported carry different names.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("ExtPT")]
        public int ExtPTSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool ExternalPanTiltSupported
        {
            get
            {
                return (this.ExtPTSupportedSerializable != 0);
            }
            set
            {
                this.ExtPTSupportedSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("CoaxialPTZ"), EditorBrowsable(EditorBrowsableState.Never)]
        public int ExtCoaxPtzSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool ExternalCoaxPtzSupported
        {
            get
            {
                return (this.ExtCoaxPtzSupportedSerializable != 0);
            }
            set
            {
                this.ExtCoaxPtzSupportedSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("DigitalAutoTracking"), EditorBrowsable(EditorBrowsableState.Never)]
        public int DigitalAutoTrackingSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool DigitalAutoTrackingSupported
        {
            get
            {
                return (this.DigitalAutoTrackingSupportedSerializable != 0);
            }
            set
            {
                this.DigitalAutoTrackingSupportedSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("SdCard"), EditorBrowsable(EditorBrowsableState.Never)]
        public int SdCardSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool SdCardSupported
        {
            get
            {
                return (this.SdCardSupportedSerializable != 0);
            }
            set
            {
                this.SdCardSupportedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// No default is set, so this stays null unless the XML supplies SdCardStatus, and
        /// XmlSerializer leaves null strings out when writing.
        /// </summary>
        [XmlElement("SdCardStatus")]
        public string SdCardStatus { get; set; }

        /// <summary>
        /// Unsigned 64-bit, so sizes beyond int range load, but a negative value in the XML fails
        /// deserialization.
        /// </summary>
        [XmlElement("SdCardTotalSize")]
        public ulong SdCardTotalSize { get; set; }

        [XmlElement("SdCardFreeSize")]
        public ulong SdCardFreeSize { get; set; }

        /// <summary>
        /// Null unless read from SdCardFileSys, like the status string.
        /// </summary>
        [XmlElement("SdCardFileSys")]
        public string SdCardFileSystem { get; set; }

        /// <summary>
        /// The constructor sets max age to 0..7000 and level to 0..99; these four are independent
        /// values that this class neither relates nor checks.
        /// </summary>
        [XmlElement("CleanupMaxAgeRangeMin")]
        public int CleanupMaxAgeRangeMin { get; set; }

        [XmlElement("CleanupMaxAgeRangeMax")]
        public int CleanupMaxAgeRangeMax { get; set; }

        [XmlElement("CleanupLevelRangeMin")]
        public int CleanupLevelRangeMin { get; set; }

        [XmlElement("CleanupLevelRangeMax")]
        public int CleanupLevelRangeMax { get; set; }
    }
}
