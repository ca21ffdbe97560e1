/*
 * Defines one XmlSerializer-mapped settings class per unit type, each with its own root element
 * name and defaults set in its parameterless constructor. XmlSerializer runs that constructor
 * before reading, so elements absent from the input keep those defaults. Flags and enums are
 * mostly held in int or UInt32 properties that carry the XML element. XmlIgnore wrappers convert
 * on every get and set and hold no state of their own. Beyond that conversion, one class packs
 * per-camera enable flags into a 32-bit mask and keeps external encoders as a semicolon-separated
 * list of GUID strings addressed by 1-based number. Another class has string setters that parse
 * into ints and fall back to a default when parsing fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitXmlConfig
{
    /// <summary>
    /// Several XML element names here differ from their property names, for example DuplexMd for
    /// AudioDuplexMode and ExtPT for the external pan-tilt flag. The element name is what must stay
    /// stable for stored XML to keep mapping.
    /// </summary>
    [XmlRootAttribute("AxisUnitXmlConfigConfig")]
    public class AxisUnitXmlConfigUnitXmlConfig
    {
        public AxisUnitXmlConfigUnitXmlConfig()
        {
            // Fill in the predefined values for the :
            Bitrate = 0;
            ConnectionModule = false;
            // Duplex mode is a plain number with default 3. No enum or range check limits what the
            // XML supplies.
            AudioDuplexMode = 3;
            // These three discovery-related flags default to true, unlike most flags here, so XML
            // that omits their elements leaves them enabled.
            UPnPEnabled = true;
            BonjourEnabled = true;
            ZeroConfEnabled = true;
            ExternalPanTiltConnected = false;
            DigitalAutoTrackingEnabled = false;
            StorageLocked = false;
            StorageMountOnBoot = true;
            // Nothing in this class validates the cleanup policy, maximum age or level, so any
            // code that reads them must handle whatever string or UInt32 the XML holds.
            StorageCleanupPolicyActive = "fifo";
            StorageCleanupMaxAge = 30;
            StorageCleanupLevel = 95;
        }

        #region serialized props

        [XmlElement("Bitrate")]
        public UInt32 Bitrate { get; set; }

        /// <summary>
        /// The flag is stored as 0 or 1 under the element ConnectionModule; the bool wrapper below
        /// converts it.
        /// </summary>
        [XmlElement("ConnectionModule"), EditorBrowsable(EditorBrowsableState.Never)]
        public int ConnectionModuleSerializable { get; set; }

        [XmlIgnore]
        public bool ConnectionModule
        {
            get
            {
                return ConnectionModuleSerializable != 0;
            }

            set
            {
                ConnectionModuleSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("DuplexMd")]
        public UInt32 AudioDuplexMode { get; set; }

        [XmlElement("UPnP"), EditorBrowsable(EditorBrowsableState.Never)]
        public int UPnPEnabledSerializable { get; set; }

        [XmlIgnore]
        public bool UPnPEnabled
        {
            get
            {
                return UPnPEnabledSerializable != 0;
            }

            set
            {
                UPnPEnabledSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("Bonjour"), EditorBrowsable(EditorBrowsableState.Never)]
        public int BonjourEnabledSerializable { get; set; }

        [XmlIgnore]
        public bool BonjourEnabled
        {
            get
            {
                return BonjourEnabledSerializable != 0;
            }

            set
            {
                BonjourEnabledSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("ZeroConf"), EditorBrowsable(EditorBrowsableState.Never)]
        public int ZeroConfEnabledSerializable { get; set; }

        [XmlIgnore]
        public bool ZeroConfEnabled
        {
            get
            {
                return ZeroConfEnabledSerializable != 0;
            }

            set
            {
                ZeroConfEnabledSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// The backing property for ExtPT is abbreviated differently from its wrapper
        /// ExternalPanTiltConnected. The two are linked only through the getter and setter code,
        /// not by naming.
        /// </summary>
        [XmlElement("ExtPT"), EditorBrowsable(EditorBrowsableState.Never)]
        public int ExPtConnectedSerializable { get; set; }

        [XmlIgnore]
        public bool ExternalPanTiltConnected
        {
            get
            {
                return ExPtConnectedSerializable != 0;
            }

            set
            {
                ExPtConnectedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// The constructor does not set this flag, so it starts at the int default 0 and reads as
        /// false when the XML omits CoaxialPTZ.
        /// </summary>
        [XmlElement("CoaxialPTZ"), EditorBrowsable(EditorBrowsableState.Never)]
        public int ExCoaxPtzEnabledSerializable { get; set; }

        [XmlIgnore]
        public bool ExternalCoaxPtzEnabled
        {
            get
            {
                return ExCoaxPtzEnabledSerializable != 0;
            }

            set
            {
                ExCoaxPtzEnabledSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("DigitalTrack"), EditorBrowsable(EditorBrowsableState.Never)]
        public int DigitalAutoTrackingEnabledSerializable { get; set; }

        [XmlIgnore]
        public bool DigitalAutoTrackingEnabled
        {
            get
            {
                return DigitalAutoTrackingEnabledSerializable != 0;
            }

            set
            {
                DigitalAutoTrackingEnabledSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("StorageLocked"), EditorBrowsable(EditorBrowsableState.Never)]
        public int StorageLockedSerializable { get; set; }

        [XmlIgnore]
        public bool StorageLocked
        {
            get
            {
                return StorageLockedSerializable != 0;
            }

            set
            {
                StorageLockedSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("StorageMountOnBoot"), EditorBrowsable(EditorBrowsableState.Never)]
        public int StorageMountOnBootSerializable { get; set; }

        [XmlIgnore]
        public bool StorageMountOnBoot
        {
            get
            {
                return StorageMountOnBootSerializable != 0;
            }

            set
            {
                StorageMountOnBootSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("StorageCleanupPolicyActive")]
        public string StorageCleanupPolicyActive { get; set; }

        [XmlElement("StorageCleanupMaxAge")]
        public UInt32 StorageCleanupMaxAge { get; set; }


        /// <summary>
        /// As UInt32, this level and the maximum age cannot hold negative numbers. XmlSerializer
        /// fails on XML text outside the type's range instead of storing it.
        /// </summary>
        [XmlElement("StorageCleanupLevel")]
        public UInt32 StorageCleanupLevel { get; set; }

        #endregion
    }

    /// <summary>
    /// Settings made of a camera enable bitmask and an ordered list of external encoder GUIDs. The
    /// helper methods below are the only code in this class that interprets either one.
    /// </summary>
    [XmlRootAttribute("GEUnitXmlConfigConfig")]
    public class GEUnitXmlConfigUnitXmlConfig
    {
        public GEUnitXmlConfigUnitXmlConfig()
        {
            // Fill in the predefined values for the :
            CameraEnable = 0x7FFFFFFF;
            ExternalEncodersList = string.Empty;
        }

        #region serialized props

        /// <summary>
        /// Bit n enables camera n for n from 0 to 30. The default 0x7FFFFFFF sets bits 0 to 30 and
        /// clears bit 31, which is the bit that out-of-range camera numbers fall onto in the
        /// helpers.
        /// </summary>
        [XmlElement("CameraEnable")]
        public UInt32 CameraEnable { get; set; }

        /// <summary>
        /// Holds semicolon-separated GUID strings, where entry k (counting from 1) belongs to
        /// encoder number k. It is empty by default, and Split turns that into one empty entry
        /// rather than zero entries.
        /// </summary>
        [XmlElement("ExtEncList")]
        public string ExternalEncodersList { get; set; }

        #endregion

        /// <summary>
        /// Maps cameraNumber to a bit position, clamping anything below 0 or above 30 to bit 31,
        /// and tests that bit. Example: camera 2 tests mask 0x4, while camera 40 or -1 tests bit
        /// 31, which is clear under the constructor's default, so it reads as disabled.
        /// </summary>
        public bool IsCameraEnabled(int cameraNumber)
        {
            int pos = cameraNumber >= 0 && cameraNumber < 31 ? cameraNumber : 31;
            return (CameraEnable & (1 << pos)) != 0;
        }

        /// <summary>
        /// Uses the same clamping as IsCameraEnabled. Setting camera 31 or any out-of-range number
        /// therefore sets or clears the one shared bit 31, and later reads of any such number
        /// report that bit.
        /// </summary>
        public void SetCameraEnable(int cameraNumber, bool enable)
        {
            int pos = cameraNumber >= 0 && cameraNumber < 31 ? cameraNumber : 31;
            // For pos 31, 1 << 31 is int.MinValue, and the cast to UInt32 yields 0x80000000. The
            // top bit is therefore handled like the others.
            UInt32 val = (UInt32)(1 << pos);
            if (enable)
            {
                CameraEnable |= val;
            }
            else
            {
                // Complementing the single-bit value clears only that bit and leaves every other
                // camera's flag unchanged.
                CameraEnable &= ~val;
            }
        }

        /// <summary>
        /// Returns the GUID at 1-based position encoderNumber. It returns Guid.Empty when the
        /// position is past the end of the list or the entry fails to parse. Example: with list
        /// "A;;B", where A and B are GUID strings, encoder 3 returns B, encoder 2 hits the empty
        /// entry and returns Guid.Empty, and encoder 4 is past the end.
        /// </summary>
        public Guid GetExternalEncoder(int encoderNumber)
        {
            Guid id = Guid.Empty;
            string[] list = this.ExternalEncodersList.Split(';');
            // encoderNumber is 1-based, so encoder 1 reads index 0. A number beyond the list
            // length skips parsing and leaves id as Guid.Empty.
            if (encoderNumber - 1 < list.Length)
            {
                try
                {
                    id = new Guid(list[encoderNumber - 1]);
                }
                catch (ArgumentNullException)
                {
                    // This may happen if the list contains an empty string.
                }
                catch (FormatException)
                {
                    // This may happen if the list contains something other than an empty string or a valid guid.
                }
            }

            return id;
        }

        /// <summary>
        /// Writes encoderGuid at 1-based position encoderNumber, padding with Guid.Empty strings
        /// when the list is too short, then rejoins the entries with semicolons. Example: the
        /// default empty list splits to one empty entry; setting encoder 3 pads index 1 with
        /// Guid.Empty and appends at index 2, giving an empty first entry, then Guid.Empty, then
        /// the new GUID.
        /// </summary>
        public void SetExternalEncoder(int encoderNumber, Guid encoderGuid)
        {
            string list = this.ExternalEncodersList;
            List<string> guids = list.Split(';').ToList();

            // Positions that already exist, including empty ones, are overwritten in place, so
            // every other encoder keeps its position.
            if (guids.Count > encoderNumber - 1)
            {
                guids[encoderNumber - 1] = encoderGuid.ToString();
            }
            else
            {
                // Padding stops at encoderNumber - 1 entries, so the Add that follows lands
                // exactly at index encoderNumber - 1.
                while (guids.Count < encoderNumber - 1)
                {
                    guids.Add(Guid.Empty.ToString());
                }
                guids.Add(encoderGuid.ToString());
            }

            // The whole list is rebuilt on each call. GetExternalEncoder splits on the same
            // separator, so the two methods must change together.
            this.ExternalEncodersList = string.Join(";", guids);
        }
    }

    /// <summary>
    /// Holds only a count stored under the element Vcams, defaulting to 0.
    /// </summary>
    [XmlRootAttribute("IQeyeUnitXmlConfig")]
    public class IQeyeUnitXmlConfigUnitXmlConfig
    {
        public IQeyeUnitXmlConfigUnitXmlConfig()
        {
            // Fill in the predefined values for the :
            NumberOfVcams = 0;
        }

        #region serialized props

        [XmlElement("Vcams")]
        public UInt32 NumberOfVcams { get; set; }

        #endregion
    }

    /// <summary>
    /// Codec and audio flags are int-backed bools, and the self-return type is an int-backed enum.
    /// The timer and home position are ints exposed as strings, whose setters parse the input and
    /// fall back to a fixed default when parsing fails.
    /// </summary>
    [XmlRootAttribute("PanasonicUnitXmlConfigConfig")]
    public class PanasonicUnitXmlConfigUnitXmlConfig
    {
        public PanasonicUnitXmlConfigUnitXmlConfig()
        {
            // Fill in the predefined values for the :
            UnitConnectionType = 1;
            EnableMpeg4 = true;
            EnableH264 = false;
            EnableMjpeg = true;
            EnableAudioOut = false;
            EnableAudioOutSerializable = 0;
            // The camera height is kept as text, so no number parsing or culture formatting takes
            // place in this class when it is read or written.
            AutoTrackingCameraHeight = "2.5";
            // These backing ints are set directly here. The SelfReturnType default is therefore
            // whichever EPanasonicSelfReturnType value has the underlying number 0, and the timer
            // default matches the setter's fallback of 30.
            SelfReturnTypeSerializable = 0;
            SelfReturnTimerSerializable = 30;
            HomePositionSerializable = 0;
            MegaSD = false;
            MegaSDFaceDetection = false;
            ImageMode = 0;
        }

        #region serialized props

        /// <summary>
        /// The connection type is a raw UInt32 defaulting to 1; no enum wraps it in this class.
        /// </summary>
        [XmlElement("UnitConnectionType")]
        public UInt32 UnitConnectionType { get; set; }

        [XmlElement("EnableMpeg4"), EditorBrowsable(EditorBrowsableState.Never)]
        public int EnableMpeg4Serializable { get; set; }

        [XmlIgnore]
        public bool EnableMpeg4
        {
            get
            {
                return EnableMpeg4Serializable != 0;
            }

            set
            {
                EnableMpeg4Serializable = value ? 1 : 0;
            }
        }

        [XmlElement("EnableH264"), EditorBrowsable(EditorBrowsableState.Never)]
        public int EnableH264Serializable { get; set; }

        [XmlIgnore]
        public bool EnableH264
        {
            get
            {
                return EnableH264Serializable != 0;
            }

            set
            {
                EnableH264Serializable = value ? 1 : 0;
            }
        }

        [XmlElement("EnableMjpeg"), EditorBrowsable(EditorBrowsableState.Never)]
        public int EnableMjpegSerializable { get; set; }

        [XmlIgnore]
        public bool EnableMjpeg
        {
            get
            {
                return EnableMjpegSerializable != 0;
            }

            set
            {
                EnableMjpegSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("EnableAudioOut"), EditorBrowsable(EditorBrowsableState.Never)]
        public int EnableAudioOutSerializable { get; set; }

        [XmlIgnore]
        public bool EnableAudioOut
        {
            get
            {
                return EnableAudioOutSerializable != 0;
            }

            set
            {
                EnableAudioOutSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("AutoTrackingCameraHeight")]
        public string AutoTrackingCameraHeight { get; set; }

        [XmlElement("AutoTrackingSelfReturn"), EditorBrowsable(EditorBrowsableState.Never)]
        public int SelfReturnTypeSerializable { get; set; }

        [XmlIgnore]
        public EPanasonicSelfReturnType SelfReturnType
        {
            get
            {
                // The cast does not check that the stored int names a defined member, so an
                // unknown number from XML passes through as an undefined enum value instead of
                // throwing.
                return (EPanasonicSelfReturnType)SelfReturnTypeSerializable;
            }

            set
            {
                SelfReturnTypeSerializable = (int)value;
            }
        }

        [XmlElement("AutoTrackingSelfReturnTimer")]
        public int SelfReturnTimerSerializable { get; set; }

        [XmlIgnore]
        public string SelfReturnTimer
        {
            get
            {
                return SelfReturnTimerSerializable.ToString();
            }

            set
            {
                // Resetting first means an unparseable string such as "abc", or null, leaves 30
                // rather than the previous value. For example, "45" stores 45. TryParse also
                // accepts signs, so "-5" is stored as -5.
                SelfReturnTimerSerializable = 30; // Back to default value
                int timer;
                if (Int32.TryParse(value, out timer))
                {
                    SelfReturnTimerSerializable = timer;
                }
            }
        }

        [XmlElement("AutoTrackingHomePosition"), EditorBrowsable(EditorBrowsableState.Never)]
        public int HomePositionSerializable { get; set; }

        [XmlIgnore]
        public string HomePosition
        {
            get
            {
                return HomePositionSerializable.ToString();
            }

            set
            {
                int intValue = 0;
                // Follows the same pattern as SelfReturnTimer, but the fallback is 0: "7" stores
                // 7, while "" or "x" stores 0.
                HomePositionSerializable = 0; // Back to default value
                if (Int32.TryParse(value, out intValue))
                {
                    HomePositionSerializable = intValue;
                }
            }
        }

        [XmlElement("MegaSDEnabled"), EditorBrowsable(EditorBrowsableState.Never)]
        public int MegaSDSerializable { get; set; }

        [XmlIgnore]
        public bool MegaSD
        {
            get
            {
                return MegaSDSerializable != 0;
            }

            set
            {
                MegaSDSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("MegaSDFaceDetectionEnabled"), EditorBrowsable(EditorBrowsableState.Never)]
        public int MegaSDFaceDetectionSerializable { get; set; }

        [XmlIgnore]
        public bool MegaSDFaceDetection
        {
            get
            {
                return MegaSDFaceDetectionSerializable != 0;
            }

            set
            {
                MegaSDFaceDetectionSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("ImageMode")]
        public UInt32 ImageMode { get; set; }

        #endregion
    }

    /// <summary>
    /// Wraps a single protocol version enum in an int element named ProtocolVersion. The default 0
    /// maps to whichever EProtocolVersion value has that number.
    /// </summary>
    [XmlRootAttribute("PelcoUnitXmlConfig")]
    public class PelcoUnitXmlConfigUnitXmlConfig
    {
        public PelcoUnitXmlConfigUnitXmlConfig()
        {
            // Fill in the predefined values for the serialized tags
            ProtocolVersionSerialization = 0;
        }

        [XmlElement("ProtocolVersion"), EditorBrowsable(EditorBrowsableState.Never)]
        public int ProtocolVersionSerialization { get; set; }

        [XmlIgnore]
        public EProtocolVersion ProtocolVersion
        {
            get
            {
                return (EProtocolVersion)ProtocolVersionSerialization;
            }

            set
            {
                ProtocolVersionSerialization = (int)value;
            }
        }
    }

    /// <summary>
    /// All per-unit counts default to 0 and UnitType defaults to 6. The root name spells XML in
    /// capitals, and since XML names are case-sensitive, documents must match it exactly.
    /// </summary>
    [XmlRootAttribute("SimUnitXMLConfigConfig")]
    public class SimUnitXmlConfigUnitXmlConfig
    {
        public SimUnitXmlConfigUnitXmlConfig()
        {
            // Fill in the predefined values for the :
            EncoderPerUnit = 0;
            DecoderPerUnit = 0;
            InputPerUnit = 0;
            OutputPerUnit = 0;
            SerialPerUnit = 0;
            AudioEncoderPerUnit = 0;
            AudioDecoderPerUnit = 0;
            UnitType = 6;
        }

        #region serialized props

        [XmlElement("EncoderPerUnit")]
        public UInt32 EncoderPerUnit { get; set; }

        [XmlElement("DecoderPerUnit")]
        public UInt32 DecoderPerUnit { get; set; }

        [XmlElement("InputPerUnit")]
        public UInt32 InputPerUnit { get; set; }

        [XmlElement("OutputPerUnit")]
        public UInt32 OutputPerUnit { get; set; }

        [XmlElement("SerialPerUnit")]
        public UInt32 SerialPerUnit { get; set; }

        [XmlElement("AudioEncoderPerUnit")]
        public UInt32 AudioEncoderPerUnit { get; set; }

        [XmlElement("AudioDecoderPerUnit")]
        public UInt32 AudioDecoderPerUnit { get; set; }

        [XmlElement("UnitType")]
        public UInt32 UnitType { get; set; }

        #endregion
    }

    /// <summary>
    /// Unlike most classes here, TamperingSupported and VmfSupported are plain Boolean elements, so
    /// XmlSerializer writes them as true or false rather than 0 or 1. The enum-typed settings use
    /// int or UInt32 backing elements, with XmlIgnore accessors in the second region.
    /// </summary>
    [XmlRootAttribute("SonyUnitXmlConfigConfig")]
    public class SonyUnitXmlConfigUnitXmlConfig
    {
        public SonyUnitXmlConfigUnitXmlConfig()
        {
            // Fill in the predefined values for the :
            ActiveEncoders = SonyEncoders.MPEG4;
            ProtocolVersion = SonyProtocolVersion.VersionUnknown;
            // NbImgCodec is a separate count that is neither derived from nor checked against
            // Codecs1 to Codecs3. The defaults set it to 2, fill two codec slots and set the third
            // to None.
            NbImgCodec = 2;
            Codecs1 = SonyCodecs.H264;
            Codecs2 = SonyCodecs.MJPEG;
            Codecs3 = SonyCodecs.None;
            TamperingSupported = false;
            VmfSupported = false;
        }

        #region serialized props

        /// <summary>
        /// Unlike the other backing properties, this one is UInt32 and is not hidden from
        /// IntelliSense. The ActiveEncoders accessor casts through UInt32 in both directions.
        /// </summary>
        [XmlElement("ActiveEncoders")]
        public UInt32 ActiveEncodersSerialized { get; set; }

        [XmlElement("ProtocolVersion"), EditorBrowsable(EditorBrowsableState.Never)]
        public int ProtocolVersionSerialized { get; set; }

        [XmlElement("NbImgCodec")]
        public Int32 NbImgCodec { get; set; }

        [XmlElement("Codecs1"), EditorBrowsable(EditorBrowsableState.Never)]
        public int Codecs1Serialized { get; set; }

        [XmlElement("Codecs2"), EditorBrowsable(EditorBrowsableState.Never)]
        public int Codecs2Serialized { get; set; }

        /// <summary>
        /// Codecs3Serialized lacks the EditorBrowsable attribute that the other two codec slots
        /// have. This affects only IntelliSense, not serialization.
        /// </summary>
        [XmlElement("Codecs3")]
        public int Codecs3Serialized { get; set; }

        [XmlElement("TamperingSupported")]
        public Boolean TamperingSupported { get; set; }

        [XmlElement("VmfSupported")]
        public Boolean VmfSupported { get; set; }

        #endregion

        #region Xml (eg unserialized) accessors

        [XmlIgnore]
        public SonyCodecs Codecs1
        {
            get
            {
                return (SonyCodecs)Codecs1Serialized;
            }

            set
            {
                Codecs1Serialized = (int)value;
            }
        }

        [XmlIgnore]
        public SonyCodecs Codecs2
        {
            get
            {
                return (SonyCodecs)Codecs2Serialized;
            }

            set
            {
                Codecs2Serialized = (int)value;
            }
        }

        [XmlIgnore]
        public SonyCodecs Codecs3
        {
            get
            {
                return (SonyCodecs)Codecs3Serialized;
            }

            set
            {
                Codecs3Serialized = (int)value;
            }
        }

        [XmlIgnore]
        public SonyProtocolVersion ProtocolVersion
        {
            get
            {
                return (SonyProtocolVersion)ProtocolVersionSerialized;
            }

            set
            {
                ProtocolVersionSerialized = (int)value;
            }
        }

        [XmlIgnore]
        public SonyEncoders ActiveEncoders
        {
            // As with the other accessors, an undefined stored number comes back as an undefined
            // enum value rather than an error.
            get
            {
                return (SonyEncoders)ActiveEncodersSerialized;
            }

            set
            {
                ActiveEncodersSerialized = (UInt32)value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Sensor type defaults to 1 and white balance to 0. WhiteBalance is a signed int while
    /// SensorType is UInt32, so only WhiteBalance accepts negative values from XML.
    /// </summary>
    [XmlRootAttribute("SSUnitXmlConfigConfig")]
    public class SSUnitXmlConfigUnitXmlConfig
    {
        public SSUnitXmlConfigUnitXmlConfig()
        {
            // Fill in the predefined values for the :
            SensorType = 1;
            WhiteBalance = 0;
        }

        #region serialized props

        [XmlElement("SensorType")]
        public UInt32 SensorType { get; set; }

        [XmlElement("WhiteBalance")]
        public int WhiteBalance { get; set; }

        #endregion
    }

    /// <summary>
    /// Holds four window layout numbers, one per element from WindowLayout to WindowLayout04, each
    /// defaulting to 1. The first has no 01 suffix in either its property or its element name.
    /// </summary>
    [XmlRootAttribute("VCSUnitXmlConfigConfig")]
    public class VCSUnitXmlConfigUnitXmlConfig
    {
        public VCSUnitXmlConfigUnitXmlConfig()
        {
            // Fill in the predefined values for the :
            WindowLayout = 1;
            WindowLayout02 = 1;
            WindowLayout03 = 1;
            WindowLayout04 = 1;
        }

        #region serialized props

        [XmlElement("WindowLayout")]
        public UInt32 WindowLayout { get; set; }

        [XmlElement("WindowLayout02")]
        public UInt32 WindowLayout02 { get; set; }

        [XmlElement("WindowLayout03")]
        public UInt32 WindowLayout03 { get; set; }

        [XmlElement("WindowLayout04")]
        public UInt32 WindowLayout04 { get; set; }

        #endregion
    }

    /// <summary>
    /// ActiveEncoders is kept as a raw UInt32 with default value 1; no enum wraps it in this class.
    /// </summary>
    [XmlRootAttribute("VivotekUnitXmlConfigConfig")]
    public class VivotekUnitXmlConfigUnitXmlConfig
    {
        public VivotekUnitXmlConfigUnitXmlConfig()
        {
            // Fill in the predefined values for the :
            ActiveEncoders = 0x00000001;
        }

        #region serialized props

        [XmlElement("ActiveEncoders")]
        public UInt32 ActiveEncoders { get; set; }

        #endregion
    }

    /// <summary>
    /// Has the same count properties as SimUnitXmlConfigUnitXmlConfig apart from the decoder, audio
    /// and unit type ones, plus a video file name that defaults to an empty string. Its root name
    /// also spells XML in capitals and must be matched exactly.
    /// </summary>
    [XmlRootAttribute("VSIPSimUnitXMLConfigConfig")]
    public class VSIPSimUnitXmlConfigUnitXmlConfig
    {
        public VSIPSimUnitXmlConfigUnitXmlConfig()
        {
            // Fill in the predefined values for the :
            EncoderPerUnit = 0;
            InputPerUnit = 0;
            OutputPerUnit = 0;
            SerialPerUnit = 0;
            VideoFileName = "";
        }

        #region serialized props

        [XmlElement("EncoderPerUnit")]
        public UInt32 EncoderPerUnit { get; set; }

        [XmlElement("InputPerUnit")]
        public UInt32 InputPerUnit { get; set; }

        [XmlElement("OutputPerUnit")]
        public UInt32 OutputPerUnit { get; set; }

        [XmlElement("SerialPerUnit")]
        public UInt32 SerialPerUnit { get; set; }

        [XmlElement("VideoFileName")]
        public string VideoFileName { get; set; }

        #endregion
    }
}
