/*
 * Maps image settings to XML under the root ArecontVideoXMLCfg. The two flags are written as
 * integers and exposed as bools over them.
 */
using System.Xml.Serialization;
namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    [XmlRoot("ArecontVideoXMLCfg")]
    public class ArecontVideoXmlConfig
    {
        [XmlIgnore]
        public bool AutoExposureEnabled 
        { 
            // Any nonzero number, not just 1, reads as true; writing stores 1 or 0.
            get { return AutoExposureEnabledSerializable != 0; }
            set { AutoExposureEnabledSerializable = value ? 1 : 0; }
        }

        [XmlIgnore]
        public bool WdrEnabled
        {
            get { return WdrEnabledEnabledSerializable != 0; }
            set { WdrEnabledEnabledSerializable = value ? 1 : 0; }
        }
        
        [XmlElement("AutoExposureEnabled")]
        public int AutoExposureEnabledSerializable { get; set; }
        
        /// <summary>
        /// The element name, not the property name WdrEnabledEnabledSerializable, sets the XML
        /// format, so renaming the property leaves the XML unchanged.
        /// </summary>
        [XmlElement("WdrEnabled")]
        public int WdrEnabledEnabledSerializable { get; set; }

        /// <summary>
        /// AutoExpX0 through AutoExpY1 and ShortExp are unsigned, so XmlSerializer fails on a
        /// negative number in these elements.
        /// </summary>
        [XmlElement("AutoExpX0")]
        public uint AutoExpX0 { get; set; }

        [XmlElement("AutoExpX1")]
        public uint AutoExpX1 { get; set; }

        [XmlElement("AutoExpY0")]
        public uint AutoExpY0 { get; set; }

        [XmlElement("AutoExpY1")]
        public uint AutoExpY1 { get; set; }

        [XmlElement("Blue")]
        public int Blue { get; set; }

        [XmlElement("Illumination")]
        public int Illumination { get; set; }

        [XmlElement("Rotate")]
        public int ImageRotation { get; set; }

        [XmlElement("LowLight")]
        public int LowLight { get; set; }

        [XmlElement("Red")]
        public int Red { get; set; }

        [XmlElement("Sharpness")]
        public int Sharpness { get; set; }

        [XmlElement("ShortExp")]
        public uint ShortExp { get; set; }

        public ArecontVideoXmlConfig()
        {
            Sharpness = 0;

            Blue = 0;

            Red = 0;

            // Both flags start enabled, so their backing integers start at 1; ShortExp is the only
            // number that starts at 1, and every other setting starts at 0.
            AutoExposureEnabled = true;

            WdrEnabled = true;

            AutoExpX0 = 0;

            AutoExpY0 = 0;

            AutoExpX1 = 0;

            AutoExpY1 = 0;

            Illumination = 0;

            LowLight = 0;

            ShortExp = 1;

            ImageRotation = 0;
        }
    }
}
