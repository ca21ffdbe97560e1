using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitXmlCaps
{
    /// <summary>
    /// Arecont unit capabilities
    /// </summary>
    [XmlRoot("ArecontUnitXmlCaps")]
    public class ArecontUnitXmlCaps
    {
        #region Public Serialize Properties

        /// <summary>
        /// gets or sets day gain.
        /// </summary>
        [XmlElement("DayGainMax")]
        public int DayGainMaxSerializable { get; set; }

        /// <summary>
        /// gets or sets day gain min.
        /// </summary>
        [XmlElement("DayGainMin")]
        public int DayGainMinSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [day night settings supported].
        /// </summary>
        [XmlElement("DayNightSettingsSupported")]
        public int DayNightSettingsSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets the night gain max.
        /// </summary>
        [XmlElement("NightGainMax")]
        public int NightGainMaxSerializable { get; set; }

        /// <summary>
        /// Gets or sets the night gain min.
        /// </summary>
        [XmlElement("NightGainMin")]
        public int NightGainMinSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [dual day night Mode supported].
        /// </summary>
        [XmlElement("DualDayNightModeSupported")]
        public int DualDayNightModeSupportedSerializable { get; set; }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether [day night settings supported].
        /// </summary>
        [XmlIgnore]
        public bool DayNightSettingsSupported
        {
            get
            {
                // Any nonzero stored value reads as true.
                return DayNightSettingsSupportedSerializable != 0;
            }
            set
            {
                DayNightSettingsSupportedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [dual day night Mode supported].
        /// </summary>
        [XmlIgnore]
        public bool DualDayNightModeSupported
        {
            get
            {
                // Any nonzero stored value reads as true.
                return DualDayNightModeSupportedSerializable != 0;
            }
            set
            {
                DualDayNightModeSupportedSerializable = value ? 1 : 0;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ArecontUnitXmlCaps"/> class.
        /// </summary>
        public ArecontUnitXmlCaps()
        {
            // Capabilities are off by default; the gain ranges are day 1 to 4 and night 64 to 512.
            DayNightSettingsSupportedSerializable = 0;
            // These limits pair with ArecontUnitXmlConfig, whose defaults NightGain 64 and DayGain
            // 1 sit at the minimums of these ranges.
            NightGainMinSerializable = 64;
            NightGainMaxSerializable = 512;
            DayGainMinSerializable = 1;
            DayGainMaxSerializable = 4;
            DualDayNightModeSupportedSerializable = 0;
        }

        #endregion
    }
}
