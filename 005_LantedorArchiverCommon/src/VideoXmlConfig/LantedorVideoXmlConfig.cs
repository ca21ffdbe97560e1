using System.Xml;
using System.Xml.Serialization;
using Lantedor.Sentinel.Common.XmlBusinessObjects;
using Lantedor.Archiver.Common.VideoXmlCaps;

namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    /// <summary>
    /// Booleans are kept as integers under AudAlarmOn and TamperingOn; the bool properties only
    /// wrap them.
    /// </summary>
    [XmlRoot("LantedorVideoXMLCfg")]
    public class LantedorVideoXmlConfig : XmlBusinessObjectBase
    {      
        public LantedorVideoXmlConfig()
        {
            // Starts with rotation 1, alarm level 50, both alarms off and a tampering trigger
            // duration of 10.
            this.ImageRotation = 1;
            this.AlarmLevel = 50;
            this.AudioAlarmEnabled = false;
            this.TamperingEnabled = false;
            this.TamperingTriggerDuration = 10;
        }
 
        [XmlElement("ImgRot")]
        public uint ImageRotation { get; set; }

        [XmlElement("AudAlarmOn")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int AudioAlarmEnabledSerializable { get; set; }

        /// <summary>
        /// Any value other than 0 in AudAlarmOn reads as enabled.
        /// </summary>
        [XmlIgnore]
        public bool AudioAlarmEnabled
        {
            get { return AudioAlarmEnabledSerializable != 0; }
            set { AudioAlarmEnabledSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// Sensibility of the microphone used to detect noise, measured in (dBFS) relative to 
        /// the maximum power sine wave that will fit in a given bit depth. 
        /// 0 is the most sensitive, and 300 the least sensitive.
        /// </summary>
        [XmlElement("AlarmLvl")]
        public uint AlarmLevel { get; set; }

        [XmlElement("TamperingOn")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int TamperingEnabledSerializable { get; set; }

        /// <summary>
        /// Any value other than 0 in TamperingOn reads as enabled.
        /// </summary>
        [XmlIgnore]
        public bool TamperingEnabled
        {
            get { return TamperingEnabledSerializable != 0; }
            set { TamperingEnabledSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// The unit of the duration is not set in this class; only the default of 10 is.
        /// </summary>
        [XmlElement("TamperingTrigDur")]
        public uint TamperingTriggerDuration { get; set; } 
    }
}
