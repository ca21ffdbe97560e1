using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitXmlConfig
{
    /// <summary>
    /// Image settings for an Arecont unit; the values are stored as given and are not checked
    /// against ArecontUnitXmlCaps.
    /// </summary>
    [XmlRoot("ArecontUnitXmlConfig")]
    public class ArecontUnitXmlConfig
    {
        /// <summary>
        /// Day gain.
        /// </summary>
        [XmlElement("DayGain")]
        public int DayGain { get; set; }

        /// <summary>
        /// Day night mode.
        /// </summary>
        [XmlElement("DayNight")]
        public int DayNight { get; set; }

        /// <summary>
        /// Light frequency.
        /// </summary>
        [XmlElement("Freq")]
        public int Freq { get; set; }

        /// <summary>
        /// Night day gain.
        /// </summary>
        [XmlElement("NightGain")]
        public int NightGain { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArecontUnitXmlConfig"/> class.
        /// </summary>
        public ArecontUnitXmlConfig()
        {
            // The frequency defaults to 60; DayNight 0 and the gains start at the lowest values of
            // the capability ranges.
            Freq = 60;
            DayNight = 0;
            NightGain = 64;
            DayGain = 1;
        }
    }
}
