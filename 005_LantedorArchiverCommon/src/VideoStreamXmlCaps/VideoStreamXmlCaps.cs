using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoStreamXmlCaps
{
    #region Lantedor Video Xml Caps

    /// <summary>
    /// Gets the capability that apply to the whole device, not only to a single video stream.
    /// </summary>
    [XmlRoot("LantedorVideoStreamXmlCapsConfig")]
    public class LantedorVideoStreamXmlCaps
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LantedorVideoStreamXmlCaps" /> class.
        /// </summary>
        public LantedorVideoStreamXmlCaps()
        {
            // Every flag starts as unsupported and the limits start at 1–4096 for bit rate and
            // 1–600 for key-frame interval. Elements missing from the XML keep these values,
            // because XmlSerializer runs this constructor before it reads.
            FramerateList = string.Empty;
            MinBitrate = 1;
            MaxBitrate = 4096;
            MinKeyFrameInterval = 1;
            MaxKeyFrameInterval = 600;
            ResolutionSupported = false;
            BitrateSupported = false;
            FramerateSupported = false;
            QuantizationSupported = false;
            KeyframeIntervalSupported = false;
            VariableBitrateSupported = false;
            BitRateModeSupported = false;
            // H264Profiles is a plain unsigned number; 0 is its starting value.
            H264Profiles = 0;
        }

        /// <summary>
        /// Gets or sets a comma delimited string of the supported frame rate.
        /// </summary>
        /// <value>
        /// The framerate list.
        /// </value>
        [XmlElement("FrameRateList")]
        public string FramerateList { get; set; }

        /// <summary>
        /// Gets or sets the minimum configurable bit rate
        /// </summary>
        [XmlElement("MinBitrate")]
        public uint MinBitrate { get; set; }

        /// <summary>
        /// Gets or sets the maximum configurable bit rate
        /// </summary>
        [XmlElement("MaxBitrate")]
        public uint MaxBitrate { get; set; }

        /// <summary>
        /// Gets or sets the minimum configurable key frame interval
        /// </summary>
        [XmlElement("MinKeyFrameInterval")]
        public uint MinKeyFrameInterval { get; set; }

        /// <summary>
        /// Gets or sets the maximum configurable key frame interval
        /// </summary>
        [XmlElement("MaxKeyFrameInterval")]
        public uint MaxKeyFrameInterval { get; set; }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use ResolutionSupported instead!
        /// </summary>
        [XmlElement("ResolutionSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int ResolutionSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing resolution is supported
        /// </summary>
        [XmlIgnore]
        public bool ResolutionSupported
        {
            // The flag is stored as an int element, so the XML carries 0 or 1 instead of the words
            // true or false. Any non-zero value reads as true.
            get { return ResolutionSupportedSerialization != 0; }
            // Only 0 or 1 is ever written, so an input of 5 is stored back as 1.
            set { ResolutionSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use BitrateSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("BitrateSupported")]
        public int BitrateSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing bit rate is supported
        /// </summary>
        [XmlIgnore]
        public bool BitrateSupported
        {
            // The BitrateSupported element uses the same 0/1 rule: non-zero is true.
            get { return BitrateSupportedSerialization != 0; }
            set { BitrateSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use VariableBitrateSupported instead!
        /// </summary>
        [XmlElement("VariableBitrateSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int VariableBitrateSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a variable bit rate is supported or not.
        /// </summary>
        [XmlIgnore]
        public bool VariableBitrateSupported
        {
            // The VariableBitrateSupported element uses the same 0/1 rule: non-zero is true.
            get { return VariableBitrateSupportedSerialization != 0; }
            set { VariableBitrateSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use FramerateSupported instead!
        /// </summary>
        [XmlElement("FrameRateSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int FramerateSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing frame rate is supported
        /// </summary>
        [XmlIgnore]
        public bool FramerateSupported
        {
            // The C# name uses "Framerate" but the XML element is FrameRateSupported. The
            // attribute name is the one that must match stored XML.
            get { return FramerateSupportedSerialization != 0; }
            set { FramerateSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use QuantizationSupported instead!
        /// </summary>
        [XmlElement("QuantizationSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int QuantizationSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing quantization is supported
        /// </summary>
        [XmlIgnore]
        public bool QuantizationSupported
        {
            // The QuantizationSupported element uses the same 0/1 rule: non-zero is true.
            get { return QuantizationSupportedSerialization != 0; }
            set { QuantizationSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use KeyframeIntervalSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("KeyFrameIntervalSupported")]
        public int KeyframeIntervalSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing key frame interval is supported
        /// </summary>
        [XmlIgnore]
        public bool KeyframeIntervalSupported
        {
            // The C# name uses "Keyframe" but the XML element is KeyFrameIntervalSupported.
            get { return KeyframeIntervalSupportedSerialization != 0; }
            set { KeyframeIntervalSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use BitRateModeSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("BitRateModeSupported")]
        public int BitRateModeSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Bit rate mode is supported
        /// </summary>
        [XmlIgnore]
        public bool BitRateModeSupported
        {
            // The BitRateModeSupported element uses the same 0/1 rule: non-zero is true.
            get { return BitRateModeSupportedSerialization != 0; }
            set { BitRateModeSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets a value indicating which H264 settings are supported.
        /// </summary>
        [XmlElement("H264Profiles")]
        public uint H264Profiles { get; set; }
    }

    #endregion

    #region IQeye Video Xml Caps

    /// <summary>
    /// Camera capabilities of IQeye, it contains each resolution available on this Iqueye camera.
    /// </summary>
    [XmlRoot("IQeyeVideoStreamXmlCaps")]
    public class IQeyeVideoStreamXmlCaps
    {
        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use H264AllFrameratesSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("H264AllFrameratesSupported")]
        public int H264AllFrameratesSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether supports all framerate supported for H264.
        /// </summary>
        [XmlIgnore]
        public bool H264AllFrameratesSupported
        {
            // The H264AllFrameratesSupported element uses the same 0/1 rule: non-zero is true.
            get { return H264AllFrameratesSupportedSerialization != 0; }
            set { H264AllFrameratesSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use H264BitrateModePriority instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("H264BitrateModePriority")]
        public int H264BitrateModePrioritySerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether H264 has the priority on bitrate instead of the resolution.
        /// </summary>
        [XmlIgnore]
        public bool H264BitrateModePriority
        {
            // The H264BitrateModePriority element uses the same 0/1 rule: non-zero is true.
            get { return H264BitrateModePrioritySerialization != 0; }
            set { H264BitrateModePrioritySerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use H264IsKeyFrameSupported instead!
        /// </summary>
        [XmlElement("H264VideoIFrameSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int H264IsKeyFrameSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating h264 is key frame supported.
        /// </summary>
        [XmlIgnore]
        public bool H264IsKeyFrameSupported
        {
            // The property name differs from its element, H264VideoIFrameSupported. Stored XML
            // uses the element name.
            get { return H264IsKeyFrameSupportedSerialization != 0; }
            set { H264IsKeyFrameSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets a comma delimited string of the video H264 frame rate.
        /// </summary>
        /// <value>
        /// The H264 FrameRate descriptions.
        /// </value>
        [XmlElement("H264FramerateList")]
        public string H264FramerateList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether resolution change is supported
        /// </summary>
        [XmlElement("ResChangeSupported")]
        public bool ResolutionChangeSupported { get; set; }

        /// <summary>
        /// Gets or sets maximum supported bit rate
        /// </summary>
        [XmlElement("H264MaxBitrate")]
        public int H264MaxBitrate { get; set; }

        /// <summary>
        /// Gets or sets minimum supported bit rate
        /// </summary>
        [XmlElement("H264MinBitrate")]
        public int H264MinBitrate { get; set; }

        /// <summary>
        /// Gets or sets the downsampling list that this device supports.
        /// </summary>
        [XmlElement("MjpegDownsamplingList")]
        public string MJpegDownsamplingList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Mjpeg downsampling service is supported.
        /// </summary>
        [XmlIgnore]
        public bool MjpegDownsamplingSupported
        {
            // This wrapper is declared before its backing int, but XmlSerializer ignores it
            // because of XmlIgnore. Only the backing int element is read and written.
            get { return MjpegDownsamplingSupportedSerialization != 0; }
            set { MjpegDownsamplingSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use MjpegDownsamplingSupported instead!
        /// </summary>
        [XmlElement("MjpegDownsamplingSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int MjpegDownsamplingSupportedSerialization { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IQeyeVideoStreamXmlCaps"/> class.
        /// </summary>
        public IQeyeVideoStreamXmlCaps()
        {
            // Unlike the other flags, all frame rates for H.264 default to supported. The H.264
            // bit rate range starts at 256–11000.
            MjpegDownsamplingSupported = false;
            MJpegDownsamplingList = string.Empty;
            H264MinBitrate = 256;
            H264MaxBitrate = 11000;
            // ResolutionChangeSupported is a plain bool, so XmlSerializer writes it as true or
            // false rather than the 0/1 form used by the other flags.
            ResolutionChangeSupported = false;
            H264AllFrameratesSupported = true;
            H264FramerateList = string.Empty;
            H264BitrateModePriority = false;
        }
    }

    #endregion

    #region Panasonic Video Xml Caps

    /// <summary>
    /// Takes care of the Panasonic capabilities.
    /// Gets the capability that apply to a certain video stream.
    /// </summary>
    [XmlRoot("PanasonicVideoStreamXmlCapsConfig")]
    public class PanasonicVideoStreamXmlCaps
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PanasonicVideoStreamXmlCaps" /> class.
        /// </summary>
        public PanasonicVideoStreamXmlCaps()
        {
            // These are the same starting limits as the whole-device caps, with no key-frame
            // interval range. BitrateList starts empty.
            FramerateList = string.Empty;
            MinBitrate = 1;
            MaxBitrate = 4096;
            ResolutionSupported = false;
            BitrateSupported = false;
            FramerateSupported = false;
            QuantizationSupported = false;
            KeyframeIntervalSupported = false;
            BestEffortSupported = false;
            VbrSupported = false;
            SharedConfig = false;
            BitrateList = string.Empty;
        }

        /// <summary>
        /// Gets or sets a comma delimited string of the supported frame rate.
        /// </summary>
        /// <value>
        /// The framerate list.
        /// </value>
        [XmlElement("FrameRateList")]
        public string FramerateList { get; set; }

        /// <summary>
        /// Gets or sets the minimum configurable bit rate
        /// </summary>
        [XmlElement("MinBitrate")]
        public uint MinBitrate { get; set; }

        /// <summary>
        /// Gets or sets the maximum configurable bit rate
        /// </summary>
        [XmlElement("MaxBitrate")]
        public uint MaxBitrate { get; set; }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use BestEffortSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("BestEffortSupported")]
        public int BestEffortSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing Best effort is supported
        /// </summary>
        [XmlIgnore]
        public bool BestEffortSupported
        {
            // The BestEffortSupported element uses the same 0/1 rule: non-zero is true.
            get { return BestEffortSupportedSerialization != 0; }
            set { BestEffortSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use VbrSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("VbrSupported")]
        public int VbrSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing Vbr-mode is supported
        /// </summary>
        [XmlIgnore]
        public bool VbrSupported
        {
            // The VbrSupported element uses the same 0/1 rule: non-zero is true.
            get { return VbrSupportedSerialization != 0; }
            set { VbrSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use ResolutionSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("ResolutionSupported")]
        public int ResolutionSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing resolution is supported
        /// </summary>
        [XmlIgnore]
        public bool ResolutionSupported
        {
            // The ResolutionSupported element uses the same 0/1 rule: non-zero is true.
            get { return ResolutionSupportedSerialization != 0; }
            set { ResolutionSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use BitrateSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("BitrateSupported")]
        public int BitrateSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing bit rate is supported
        /// </summary>
        [XmlIgnore]
        public bool BitrateSupported
        {
            // The BitrateSupported element uses the same 0/1 rule: non-zero is true.
            get { return BitrateSupportedSerialization != 0; }
            set { BitrateSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use FramerateSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("FrameRateSupported")]
        public int FramerateSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing frame rate is supported
        /// </summary>
        [XmlIgnore]
        public bool FramerateSupported
        {
            // The XML element for this flag is FrameRateSupported.
            get { return FramerateSupportedSerialization != 0; }
            set { FramerateSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use QuantizationSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("QuantizationSupported")]
        public int QuantizationSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing quantization is supported
        /// </summary>
        [XmlIgnore]
        public bool QuantizationSupported
        {
            // The QuantizationSupported element uses the same 0/1 rule: non-zero is true.
            get { return QuantizationSupportedSerialization != 0; }
            set { QuantizationSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use KeyframeIntervalSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("KeyFrameIntervalSupported")]
        public int KeyframeIntervalSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing key frame interval is supported
        /// </summary>
        [XmlIgnore]
        public bool KeyframeIntervalSupported
        {
            // The XML element for this flag is KeyFrameIntervalSupported.
            get { return KeyframeIntervalSupportedSerialization != 0; }
            set { KeyframeIntervalSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use SharedConfig instead!
        /// </summary>
        [XmlElement("SharedConfig")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int SharedConfigSerialization { get; set; }

        /// <summary>
        /// Gets or sets a comma delimited string of the supported bitrates.
        /// </summary>
        /// <value>
        /// The bitrate list.
        /// </value>
        [XmlElement("BitrateList")]
        public string BitrateList { get; set; }

        /// <summary>
        /// Gets the supported bitrates.
        /// </summary>
        [XmlIgnore]
        public System.Collections.Generic.List<int> Supported_Bitrates
        {
            get
            {
                System.Collections.Generic.List<int> supportedBitrates;
                // The list is split on semicolons. Each call parses it again and returns a new
                // list, so changes to the result do not alter BitrateList.
                var list = new System.Collections.Generic.List<string>(BitrateList.Split(';'));
                try
                {
                    // Every entry must parse as an int. For example, "256;512;1024" gives three
                    // values, while "256;abc" fails the whole conversion.
                    supportedBitrates = list.ConvertAll(int.Parse);
                }
                catch
                {
                    // Any parse failure returns null instead of a partial list. This includes an
                    // empty BitrateList, whose single empty entry does not parse.
                    return null;
                }
                return supportedBitrates;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [shared config].
        /// </summary>
        [XmlIgnore]
        public bool SharedConfig
        {
            get
            {
                // The SharedConfig element uses the same 0/1 rule: non-zero is true.
                return SharedConfigSerialization != 0;
            }
            set
            {
                // Only 0 or 1 is ever written.
                SharedConfigSerialization = value ? 1 : 0;
            }
        }
    }

    #endregion

    #region Pelco Video Xml Caps

    /// <summary>
    /// Gets the capability that apply to the whole device, not only to a single video stream.
    /// </summary>
    [XmlRoot("PelcoVideoStreamXmlCapsConfig")]
    public class PelcoVideoStreamXmlCaps
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PelcoVideoStreamXmlCaps" /> class.
        /// </summary>
        public PelcoVideoStreamXmlCaps()
        {
            // Pelco limits default to 50–4000 and are signed ints, unlike the unsigned limits in
            // the other caps.
            FramerateList = string.Empty;
            MinBitrate = 50;
            MaxBitrate = 4000;
            VideoStreamId = 0;
        }

        /// <summary>
        /// Gets or sets a comma delimited string of the supported frame rate.
        /// </summary>
        /// <value>
        /// The framerate list.
        /// </value>
        [XmlElement("FrameRateList")]
        public string FramerateList { get; set; }

        /// <summary>
        /// Gets or sets the minimum configurable bit rate
        /// </summary>
        [XmlElement("MinBitrate")]
        public int MinBitrate { get; set; }

        /// <summary>
        /// Gets or sets the maximum configurable bit rate
        /// </summary>
        [XmlElement("MaxBitrate")]
        public int MaxBitrate { get; set; }

        /// <summary>
        /// Gets or sets the default object id for the given Pelco camera.
        /// </summary>
        [XmlElement("VideoStreamId")]
        public int VideoStreamId { get; set; }
    }

    #endregion

    #region Video Command Server Video Xml Caps

    /// <summary>
    /// Camera capabilities of a VCS camera.
    /// </summary>
    [XmlRoot("VcsVideoStreamXmlCapsConfig")]
    public class VCSVideoStreamXmlCaps
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VCSVideoStreamXmlCaps"/> class.
        /// </summary>
        public VCSVideoStreamXmlCaps()
        {
            // Quantization, encoder frame rate and target bit rate start as supported. Transcoding
            // starts off and the base frame rate starts at 0.
            QuantizationSupported = true;
            EncoderFramerateSupported = true;
            BaseOpModeList = string.Empty;
            BaseOpModeList720p = string.Empty;
            TranscoderMode = false;
            TargetBitrateSupported = true;
            BaseFrameRate = 0;
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use QuantizationSupported instead!
        /// </summary>
        [XmlElement("QuantizationSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int QuantizationSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing quantization is supported
        /// </summary>
        [XmlIgnore]
        public bool QuantizationSupported
        {
            // The QuantizationSupported element uses the same 0/1 rule: non-zero is true.
            get { return QuantizationSupportedSerialization != 0; }
            set { QuantizationSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use EncoderFramerateSupported instead!
        /// </summary>
        [XmlElement("EncoderFramerateSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int EncoderFramerateSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing "dynamic framerate" is supported
        /// </summary>
        [XmlIgnore]
        public bool EncoderFramerateSupported
        {
            // The EncoderFramerateSupported element uses the same 0/1 rule: non-zero is true.
            get { return EncoderFramerateSupportedSerialization != 0; }
            set { EncoderFramerateSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets the list of base operating mode available:
        /// Applies to non-720p streams supported by VCS 3.2+
        /// </summary>
        [XmlElement("BaseOpModeList")]
        public string BaseOpModeList { get; set; }

        /// <summary>
        /// Gets or sets the list of base operating mode available:
        /// Applies to 720p streams supported by VCS 3.2+
        /// </summary>
        [XmlElement("BaseOpModeList720p")]
        public string BaseOpModeList720p { get; set; }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use InputFilterModeSupported instead!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("InputFilterModeSupported")]
        public int InputFilterModeSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing color/b&amp;w mode or h264 quality is supported
        /// </summary>
        [XmlIgnore]
        public bool InputFilterModeSupported
        {
            // This flag is not set in the constructor, so it starts at the int default of 0, which
            // reads as false.
            get { return InputFilterModeSupportedSerialization != 0; }
            set { InputFilterModeSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use TranscoderMode instead!
        /// </summary>
        [XmlElement("TranscoderMode")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int TranscoderModeSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether transcoding is supported
        /// </summary>
        [XmlIgnore]
        public bool TranscoderMode
        {
            // The TranscoderMode element uses the same 0/1 rule: non-zero is true.
            get { return TranscoderModeSerialization != 0; }
            set { TranscoderModeSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use TargetBitrateSupported instead!
        /// </summary>
        [XmlElement("TargetBitrateSupported")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int TargetBitrateSupportedSerialization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changing target bitrate is supported
        /// </summary>
        [XmlIgnore]
        public bool TargetBitrateSupported
        {
            // The TargetBitrateSupported element uses the same 0/1 rule: non-zero is true.
            get { return TargetBitrateSupportedSerialization != 0; }
            set { TargetBitrateSupportedSerialization = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets the base framerate when changing framerate with different operation mode are supported:
        /// Applies to VCS 3.2+
        /// </summary>
        [XmlElement("BaseFrameRate")]
        public int BaseFrameRate { get; set; }
    }

    #endregion
}
