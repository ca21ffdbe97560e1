// ReSharper disable CheckNamespace

using System.ComponentModel;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    #pragma warning disable 169
    #pragma warning disable 67
    /// <summary>
    /// Declares fixed numeric value sets for video source settings: input formats with frame rates,
    /// Sony operating modes, levels and paired MJPEG/MPEG-4 resolutions, Bosch base operation modes
    /// and compression types, plus a bit-rate versus quality choice and preset groups. Members
    /// carry either a System.ComponentModel Description label or an Enumeration attribute holding a
    /// ResourceId, and some carry neither. The types share no state and need no call order. Several
    /// sets have gaps or uneven numbering, so members must be matched by value rather than by
    /// position.
    /// </summary>
    public enum VideoInputFormatEx : uint
    {
        /// <summary>
        /// Values run without gaps from 0 to 27 on a uint base. 0 means no format. Values 1 to 6
        /// carry labels with no frame rate, and later members add the rate to their label, such as
        /// Format720P50 = 9 labeled 720p 50 fps.
        /// </summary>
        [Description("None")]
        FormatNone = 0,
        [Description("PAL")]
        FormatPAL = 1,
        [Description("NTSC")]
        FormatNTSC = 2,
        [Description("VGA")]
        FormatVGA = 3,
        [Description("720p")]
        Format720P = 4,
        [Description("1080p")]
        Format1080P = 5,
        [Description("QVGA")]
        FormatQVGA = 6,
        [Description("720p 25 fps")]
        Format720P25 = 7,
        [Description("720p 30 fps")]
        Format720P30 = 8,
        [Description("720p 50 fps")]
        Format720P50 = 9,
        [Description("720p 60 fps")]
        Format720P60 = 10,
        [Description("1080p 25 fps")]
        Format1080P25 = 11,
        [Description("1080p 30 fps")]
        Format1080p30 = 12,
        [Description("2592x1944 12 fps")]
        Format2592x1944P12 = 13,
        [Description("1440x1080 25 fps")]
        Format1440x1080P25 = 14,
        [Description("1440x1080 30 fps")]
        Format1440x1080P30 = 15,
        [Description("640x480 25 fps")]
        Format640x480P25 = 16,
        [Description("1280x1024 25 fps")]
        Format1280x1024P25 = 17,
        [Description("1280x1024 30 fps")]
        Format1280x1024P30 = 18,
        [Description("2704x2032 25 fps")]
        Format2704x2032P25 = 19,
        [Description("2704x2032 30 fps")]
        Format2704x2032P30 = 20,
        [Description("2992x1680 25 fps")]
        Format2992x1680P25 = 21,
        [Description("2992x1680 30 fps")]
        Format2992x1680P30 = 22,
        [Description("3840x2160 15 fps")]
        Format3840x2160P15 = 23,
        [Description("3840x2160 25 fps")]
        Format3840x2160P25 = 24,
        [Description("3840x2160 30 fps")]
        Format3840x2160P30 = 25,
        [Description("4000x3000 15 fps")]
        Format4000x3000P15 = 26,
        [Description("4000x3000 20 fps")]
        Format4000x3000P20 = 27

    }
    /// <summary>
    /// Only two modes. Each member gets its label through a ResourceId rather than through a
    /// Description string.
    /// </summary>
    public enum SonyOperatingMode
    {
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId = 5737)]
        Default = 0,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId = 9574)]
        HighFps = 1
    }
    /// <summary>
    /// The name is kept as spelled. This is a two-way choice between BitRate (0) and ImageQuality
    /// (1) with no attributes, so neither member has a Description or ResourceId label.
    /// </summary>
    public enum ImageQualityMesure
    {
        BitRate = 0,
        ImageQuality = 1,
    }
    /// <summary>
    /// Four groups numbered 0 to 3, with no attributes. Classic is 0, so it is also the default
    /// value of an unset field of this type.
    /// </summary>
    public enum GeMpeg4PresetGroup
    {
        Classic = 0,
        SymDec16 = 1,
        SymSafePro = 2,
        SymSafe = 3
    }
    /// <summary>
    /// Sony controls
    /// </summary>
    public enum SonyLevels
    {
        /// <summary>
        /// Values rise in the listed order from Off at 0 to High at 3, so numeric comparisons
        /// follow that order. Resource ids 7111 to 7114 run in the same order.
        /// </summary>
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId = 7111)]
        Off = 0,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId = 7112)] 
        Low = 1,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId = 7113)] 
        Middle = 2,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId = 7114)] 
        High = 3
    }

    public enum SonyLinkedResolutions
    {
        /// <summary>
        /// Each name pairs an MJPEG size with an MPEG-4 size or OFF. Values run from 0 to 13, and
        /// each ResourceId equals 7128 plus the value; for example, MJPEG768_MPEG4OFF = 7 has id
        /// 7135.
        /// </summary>
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId = 7128)] MJPEG320_MPEG4320 = 0,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7129)] MJPEG320_MPEG4640 = 1,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7130)] MJPEG384_MPEG4384 = 2,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7131)] MJPEG384_MPEG4640 = 3,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7132)] MJPEG640_MPEG4320 = 4,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7133)] MJPEG640_MPEG4384 = 5,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7134)] MJPEG640_MPEG4640 = 6,
        /// <summary>
        /// This pair has MPEG-4 set to OFF, as do values 9 and 10, so only an MJPEG size is named
        /// for those three.
        /// </summary>
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7135)] MJPEG768_MPEG4OFF = 7,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7136)] MJPEG768_MPEG4640 = 8,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7137)] MJPEG960_MPEG4OFF = 9,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7138)] MJPEG1280_MPEG4OFF = 10 ,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7139)] MJPEG1280_MPEG4320 = 11,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7140)] MJPEG1280_MPEG4384 = 12,
        [Lantedor.Synergis.Common.Enumerations.Enumeration(ResourceId =7141)] MJPEG1280_MPEG4640 = 13
    }

    /// <summary>
    /// Labels come from Description strings. The numbering is not contiguous.
    /// </summary>
    public enum BoschBaseOpModeType
    {
        [Description("Copy Stream 1")]
        ModeCopy = 0,
        [Description("BP+")]
        ModeCompat = 1,
        /// <summary>
        /// No member has value 2, so casting 2 to this type yields an unnamed value. Only 0, 1 and
        /// 3 to 28 are named.
        /// </summary>
        [Description("MP SD")]
        ModeSd = 3,
        [Description("720p25/30")]
        Mode720P = 4,
        [Description("720p50/60 fixed")]
        Mode720P60 = 5,
        [Description("1080p")]
        Mode1080P = 6,
        [Description("720p8/10 fixed")]
        Mode720PSKIP3 = 7,
        [Description("720p6/7 fixed")]
        Mode720PSKIP4 = 8,
        [Description("1080p4/5")]
        Mode1080PSKIP7 = 9,

        /// <summary>
        /// From value 10 onward, entries name ROI, cropped and fixed pixel-size modes, up to value
        /// 28.
        /// </summary>
        [Description("SD ROI")]
        ModeSD_ROI_PTZ = 10,
        [Description("1944p 12fps")]
        ModeHD_5MP = 11,

        [Description("SD upright (cropped)")]
        ModeSD_Upright = 12,
        [Description("SD D1 4:3 (cropped)")]
        ModeSD_D1_43 = 13,

        [Description("SD dual ROI")]
        ModeSD_DualROI = 14,
        [Description("1280x960 (cropped)")]
        Mode1280x960Cropped = 15,
        [Description("1440x1080")]
        Mode1440x1080 = 16,
        [Description("1280x1024")]
        Mode1280x1024 = 17,
        [Description("576x1024")]
        Mode576x1024 = 18,
        [Description("720p (cropped)")]
        Mode720PCROPPED = 19,

        [Description("2704x2032")]
        Mode2704x2032 = 20,
        [Description("2992x1680")]
        Mode2992x1680 = 21,
        [Description("3840x2160")]
        Mode3840x2160 = 22,
        [Description("4000x3000")]
        Mode4000x3000 = 23,
        [Description("3584x2016")]
        Mode3584x2016 = 24,
        [Description("800x600")]
        Mode800x600 = 25,
        [Description("1024x768")]
        Mode1024x768 = 26,
        [Description("1280x960")]
        Mode1280x960 = 27,
        [Description("1600x1200")]
        Mode1600x1200 = 28
    }

    /// <summary>
    /// Values are sparse (0, 2, 3, 40 and 45), so they cannot serve as array indexes or be counted
    /// up in a loop. Enumerate the members or match them by value instead.
    /// </summary>
    public enum BoschVideoCompressionType
    {
        /// <summary>
        /// None is 0, so it is the default value of an unset field of this type.
        /// </summary>
        [Description("")] None = 0,
        [Description("MPEG-4")] Mpeg4 = 2,
        [Description("MPEG-2")] Mpeg2 = 3,
        [Description("H.264")] H264 = 40,
        [Description("MJPEG")] Mjpeg = 45
    }

    #pragma warning restore 169
    #pragma warning restore 67
}
