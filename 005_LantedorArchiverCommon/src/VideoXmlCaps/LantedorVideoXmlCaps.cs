/*
 * Describes a Lantedor unit's capabilities for XML: supported image rotation, audio alarm and
 * camera tampering. Both flags are stored as integers behind boolean properties, where any
 * non-zero value reads as true and writing stores 1 or 0; both flags default to off and rotation
 * defaults to 0.
 */
using Lantedor.Sentinel.Common.XmlBusinessObjects;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    [XmlRoot("LantedorVideoXmlCaps")]
    public class LantedorVideoXmlCaps : XmlBusinessObjectBase
    {
        public LantedorVideoXmlCaps()
        {
            SupportedImageRotation = 0;
            AudioAlarmSupported = false;
            CameraTamperingSupported = false;
        }

        [XmlElement("ImgRot")]
        public uint SupportedImageRotation { get; set; }

        [XmlElement("AudAlarm")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int AudioAlarmSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool AudioAlarmSupported
        {
            get { return AudioAlarmSupportedSerializable != 0; }
            set { AudioAlarmSupportedSerializable = value ? 1 : 0; }
        }

        [XmlElement("CamTampering")]
        public int CameraTamperingSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool CameraTamperingSupported
        {
            get { return CameraTamperingSupportedSerializable != 0; }
            set { CameraTamperingSupportedSerializable = value ? 1 : 0; }
        }
    }
}
