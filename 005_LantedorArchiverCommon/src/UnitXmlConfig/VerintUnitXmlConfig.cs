/*
 * Maps a unit configuration to XML under the root SSUnitXmlConfigConfig. Enums and flags are
 * stored in the XML as plain integers. Typed properties read and write those Serialized backing
 * properties, and EditorBrowsable hides the backing properties from the editor.
 */
using System.ComponentModel;
using System.Xml.Serialization;
namespace Lantedor.Archiver.Common.UnitXmlConfig
{
    [XmlRoot("SSUnitXmlConfigConfig")]
    public class VerintUnitXmlConfig
    {
        /// <summary>
        /// The uint backing for SensorType is cast both ways with no range check.
        /// </summary>
        [XmlElement("SensorType"), EditorBrowsable(EditorBrowsableState.Never)]
        public uint SensorTypeSerialized { get; set; }

        [XmlElement("WhiteBalance")]
        public int WhiteBalance { get; set; }

        [XmlElement("AudioMode"), EditorBrowsable(EditorBrowsableState.Never)]
        public int AudioModeSerialized { get; set; }

        [XmlElement("SecurityEnable"), EditorBrowsable(EditorBrowsableState.Never)]
        public int SecurityEnableSerialized { get; set; }

        [XmlElement("TelnetEnable"), EditorBrowsable(EditorBrowsableState.Never)]
        public int TelnetEnableSerialized { get; set; }

        [XmlElement("FirmwareUpgradeEnable"), EditorBrowsable(EditorBrowsableState.Never)]
        public int FirmwareUpgradeEnableSerialized { get; set; }

        [XmlIgnore]
        public AudioTransmissionMode AudioMode
        {
            // Casting an int to an enum never fails, so a number read from the XML passes through
            // even if no AudioTransmissionMode member has it.
            get { return (AudioTransmissionMode)AudioModeSerialized; }
            set { AudioModeSerialized = (int)value; }
        }

        [XmlIgnore]
        public ImageSensorType SensorType
        {
            get { return (ImageSensorType)SensorTypeSerialized; }
            set { SensorTypeSerialized = (uint)value; }
        }

        [XmlIgnore]
        public bool SecurityEnable
        {
            get
            {
                // Only 1 reads as true; any other stored number, such as 2, reads as false.
                return SecurityEnableSerialized == 1;
            }

            set
            {
                SecurityEnableSerialized = value ? 1 : 0;
            }
        }

        [XmlIgnore]
        public bool TelnetEnable
        {
            get
            {
                return TelnetEnableSerialized == 1;
            }

            set
            {
                TelnetEnableSerialized = value ? 1 : 0;
            }
        }

        [XmlIgnore]
        public bool FirmwareUpgradeEnable
        {
            get { return FirmwareUpgradeEnableSerialized == 1; }
            set { FirmwareUpgradeEnableSerialized = value ? 1 : 0; }
        }

        /// <summary>
        /// Set through the typed properties, so the backing integers hold matching numbers:
        /// TelnetEnable and FirmwareUpgradeEnable start at 1 and SecurityEnable at 0.
        /// </summary>
        public VerintUnitXmlConfig()
        {
            SensorType = ImageSensorType.Interlaced;
            WhiteBalance = 0;
            AudioMode = AudioTransmissionMode.FullDuplex;
            SecurityEnable = false;
            TelnetEnable = true;
            FirmwareUpgradeEnable = true;
        }
    }
}
