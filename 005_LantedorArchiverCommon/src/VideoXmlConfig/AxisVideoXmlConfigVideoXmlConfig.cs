using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    /// <summary>
    /// Represents a configuration of a single Axis camera's overlays.
    /// </summary>
    [XmlRoot("AxisVideoXMLCfg")]
    public class AxisVideoXmlConfigVideoXmlConfig
    {
        /// <summary>
        /// Enables or disables tampering detection.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// </remarks>
        [XmlIgnore]
        public bool TamperingEnabled
        {
            // Any nonzero TmpOn value enables tampering detection; the setter writes only 0 or 1.
            get
            {
                return TamperingEnabledSerializable != 0;
            }

            set
            {
                TamperingEnabledSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Image rotations
        /// </summary>
        [XmlElement("ImgRot")]
        public uint ImageRotation { get; set; }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="TamperingEnabled" />.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("TmpOn")]
        public int TamperingEnabledSerializable { get; set; }
        
        /// <summary>
        /// The tampering minimum Mean Duration (in seconds).
        /// </summary>
        [XmlElement("TmpMinDur")]
        public uint TamperingMinDuration { get; set; }

        /// <summary>
        /// Enables or disables Dark Image Detection.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// </remarks>
        [XmlIgnore]
        public bool DarkImageDetected
        {
            get
            {
                // Any nonzero DarkImgDet value enables dark image detection; the setter writes
                // only 0 or 1.
                return DarkImageDetectedSerializable != 0;
            }

            set
            {
                DarkImageDetectedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="DarkImageDetected" />.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("DarkImgDet")]
        public int DarkImageDetectedSerializable { get; set; }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="AudioAlarmEnabled" />.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("AudAlarmOn")]
        public int AudioAlarmEnabledSerializable { get; set; }

        /// <summary>
        /// Enables or disables the audio alarm. 
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// </remarks>
        [XmlIgnore]
        public bool AudioAlarmEnabled
        {
            get
            {
                // The alarm is enabled by any nonzero AudAlarmOn value.
                return AudioAlarmEnabledSerializable != 0;
            }

            set
            {
                AudioAlarmEnabledSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Alarm level for dark image detection
        /// </summary>
        [XmlElement("AlarmLvl")]
        public uint AlarmLevel { get; set; }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="EdgeRecording" />.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("EdgeRecording")]
        public int EdgeRecordingSerializable { get; set; }

        /// <summary>
        /// Camera Hardware AutoRotation Enabled
        /// </summary>
        [XmlElement("AutoRot")]
        public bool AutoRotationEnabled { get; set; }

        /// <summary>
        /// Toggles shock detection events.
        /// </summary>
        [XmlElement("ShockEvent")]
        public bool ShockDetectionEventEnabled { get; set; }

        /// <summary>
        /// Toggles loss of signal events.
        /// </summary>
        [XmlElement("SignalEvent")]
        public bool SignalEventEnabled { get; set; }

        /// <summary>
        /// Toggles storage error events.
        /// </summary>
        [XmlElement("StorageErrorEvent")]
        public bool StorageErrorEventEnabled { get; set; }

        /// <summary>
        /// Enables or disables edge Recording.
        /// </summary>
        /// <remarks>
        /// WARNING!!! XmlSerialization does not support booleans so it's set static.
        /// </remarks>
        [XmlIgnore]
        public bool EdgeRecording
        {
            get
            {
                // Any nonzero EdgeRecording value enables edge recording. The constructor leaves
                // it at 0, which means off.
                return EdgeRecordingSerializable != 0;
            }

            set
            {
                EdgeRecordingSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisVideoXmlConfigVideoXmlConfig" /> class.
        /// </summary>
        public AxisVideoXmlConfigVideoXmlConfig()
        {
            // New configs start with rotation 1, tampering on for 20 seconds minimum, dark image
            // detection on at alarm level 50, and shock and signal events on.
            this.ImageRotation = 1;
            this.TamperingEnabled = true;
            this.TamperingMinDuration = 20;
            this.DarkImageDetected = true;
            this.AudioAlarmEnabled = false;
            this.AlarmLevel = 50;
            this.AutoRotationEnabled = false;
            this.ShockDetectionEventEnabled = true;
            this.SignalEventEnabled = true;
            // Storage error events, audio alarm and auto rotation start off.
            this.StorageErrorEventEnabled = false;

            // edgeRecordingSerializable default value is determined by the device manager based on the embedded storage configuration
        }
    }
}
