/*
 * Holds a unit's codec, audio, tracking and storage capabilities serialized under the root
 * PanasonicUnitXmlCaps. Most flags are 0/1 ints behind bool wrappers marked XmlIgnore, but the
 * three auto tracking and auto pan flags are plain bools that XmlSerializer writes as true or
 * false. Lists arrive as single semicolon-separated strings and are split on each read by get-only
 * properties, so callers get a fresh list every time and changing it alters nothing stored.
 */
namespace Lantedor.Archiver.Common.UnitXmlCaps
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;

    [XmlRoot("PanasonicUnitXmlCaps")]
    public class PanasonicUnitXmlCaps
    {
        /// <summary>
        /// The bool wrappers write their backing ints here; the three semicolon list strings get no
        /// default and stay null until the XML provides them.
        /// </summary>
        public PanasonicUnitXmlCaps()
        {
            this.CodecH264Supported = false;
            this.CodecMjpegSupported = false;
            this.CodecMpeg4Supported = false;
            this.AudioOutputSupported = false;
            this.SupportedUnitConnectionTypes = 0;
            this.AutoTrackingSupported = false;
            this.AutoPanSupported = false;
            this.MegaSDSupported = true;
            this.MegaSDFaceDetectionSupported = true;
            this.PosAdjust360Supported = false;
            this.AutoTrackingCameraHeightSupported = true;
        }

        /// <summary>
        /// Only this int, not the bool, appears in the XML; nonzero means supported, as with the
        /// other int flags here.
        /// </summary>
        [XmlElement("CodecH264Supported"), EditorBrowsable(EditorBrowsableState.Never)]
        public int CodecH264SupportedSerializable { get; set; }

        [XmlIgnore]
        public bool CodecH264Supported
        {
            get
            {
                return (this.CodecH264SupportedSerializable != 0);
            }
            set
            {
                this.CodecH264SupportedSerializable = value ? 1 : 0;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("CodecMjpegSupported")]
        public int CodecMjpegSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool CodecMjpegSupported
        {
            get
            {
                return (this.CodecMjpegSupportedSerializable != 0);
            }
            set
            {
                this.CodecMjpegSupportedSerializable = value ? 1 : 0;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("CodecMpeg4Supported")]
        public int CodecMpeg4SupportedSerializable { get; set; }

        [XmlIgnore]
        public bool CodecMpeg4Supported
        {
            get
            {
                return (this.CodecMpeg4SupportedSerializable != 0);
            }
            set
            {
                this.CodecMpeg4SupportedSerializable = value ? 1 : 0;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("AudioOutputSupported")]
        public int AudioOutputSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool AudioOutputSupported
        {
            get
            {
                return (this.AudioOutputSupportedSerializable != 0);
            }
            set
            {
                this.AudioOutputSupportedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Raw unsigned number read from SuppUnitConn with a default of 0; this class does not
        /// interpret it.
        /// </summary>
        [XmlElement("SuppUnitConn")]
        public uint SupportedUnitConnectionTypes { get; set; }

        /// <summary>
        /// Serialized directly as a bool, so the XML text must be true, false, 1 or 0; other text
        /// fails deserialization.
        /// </summary>
        [XmlElement("AutoPanSupported")]
        public bool AutoPanSupported { get; set; }

        [XmlElement("AutoTrackingCameraHeightSupported")]
        public bool AutoTrackingCameraHeightSupported { get; set; }

        [XmlElement("AutoTrackingSupported")]
        public bool AutoTrackingSupported { get; set; }

        [XmlElement("AutoTrackingCameraHeightList"), EditorBrowsable(EditorBrowsableState.Never)]
        public string AutoTrackingCameraHeightListSerializable { get; set; }

        /// <summary>
        /// Splits the stored string on ';' on every read, so "a;b" gives ["a", "b"]; an empty
        /// string gives one empty entry, and a null string makes Split throw a
        /// NullReferenceException.
        /// </summary>
        [XmlIgnore]
        public List<string> AutoTrackingCameraHeightList
        {
            get
            {
                return new List<string>(this.AutoTrackingCameraHeightListSerializable.Split(new char[] { ';' }));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("Supported_Bitrates")]
        public string Supported_BitratesSerializable { get; set; }

        /// <summary>
        /// Splits on ';' and parses each piece with int.Parse, so "512;1024" gives [512, 1024],
        /// while a trailing separator as in "512;" yields an empty piece and a FormatException. A
        /// null string throws before any parsing.
        /// </summary>
        [XmlIgnore]
        public List<int> Supported_Bitrates
        {
            get
            {
                List<string> list = new List<string>(this.Supported_BitratesSerializable.Split(new char[] { ';' }));
                return list.Select(int.Parse).ToList();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("AutoTrackingSelfReturnList")]
        public string SelfReturnListSerializable { get; set; }

        /// <summary>
        /// The property name differs from the element AutoTrackingSelfReturnList; splitting works
        /// as for the camera height list, with the same empty and null results.
        /// </summary>
        [XmlIgnore]
        public List<string> SelfReturnTimeList
        {
            get
            {
                return new List<string>(this.SelfReturnListSerializable.Split(new char[] { ';' }));
            }
        }

        /// <summary>
        /// The constructor sets this to 1, so XML without MegaSDSupported still reports support;
        /// MegaSDFaceDetectionSupported behaves the same way.
        /// </summary>
        [XmlElement("MegaSDSupported"), EditorBrowsable(EditorBrowsableState.Never)]
        public int MegaSDSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool MegaSDSupported
        {
            get
            {
                return (this.MegaSDSupportedSerializable != 0);
            }
            set
            {
                this.MegaSDSupportedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Starts at 0 from the constructor; any nonzero stored value reads as true.
        /// </summary>
        [XmlElement("PosAdjust360Supported"), EditorBrowsable(EditorBrowsableState.Never)]
        public int PosAdjust360SupportedSerializable { get; set; }

        [XmlIgnore]
        public bool PosAdjust360Supported
        {
            get
            {
                return (this.PosAdjust360SupportedSerializable != 0);
            }
            set
            {
                this.PosAdjust360SupportedSerializable = value ? 1 : 0;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("MegaSDFaceDetectionSupported")]
        public int MegaSDFaceDetectionSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool MegaSDFaceDetectionSupported
        {
            get
            {
                return (this.MegaSDFaceDetectionSupportedSerializable != 0);
            }
            set
            {
                this.MegaSDFaceDetectionSupportedSerializable = value ? 1 : 0;
            }
        }
    }
}
