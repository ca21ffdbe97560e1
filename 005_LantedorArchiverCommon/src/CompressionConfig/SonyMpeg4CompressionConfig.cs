using System.ComponentModel;
using System.Xml.Serialization;
using Lantedor.Archiver.Common.Enums;
using Lantedor.Archiver.Common.UnitXmlConfig;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the Sony MPEG4 compression config
    /// </summary>
    [XmlRoot("SonyMp4")]
    public class SonyMpeg4CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Minimal interval between key frames.
        /// </summary>
        private const int Sonympeg4CompressionMinKeyframeInterval = 1;

        /// <summary>
        /// Maximum interval between key frames.
        /// </summary>
        private const int Sonympeg4CompressionMaxKeyframeInterval = 5;

        /// <summary>
        /// The values of the valid sony bit rates.
        /// </summary>
        public static readonly int[] SonyBitRates2To4 = new int[] { 64, 128, 256, 384, 512, 768, 1024, 1536, 2048 };

        /// <summary>
        /// The values of the valid sony bit rates.
        /// </summary>
        public static readonly int[] SonyBitRates5 = new int[] { 64, 128, 256, 384, 512, 768, 1024, 1536, 2048, 3072, 4096, 5120, 6144, 7168, 8192 };

       
        /// <summary>
        /// Keyframe interval (3 seconds, 30 frames)
        /// </summary>
        public const int KeyFrameIntervalDefault = 3;
        /// <summary>
        /// Image quality (jpeg only)
        /// </summary>
        public const int ImageQualityDefault = 8;

        /// <summary>
        /// Bitrate (kbps)
        /// </summary>
        public const int BitRateDefault = 1024;

        /// <summary>
        /// FrameRate (fps)
        /// </summary>
        public const int FrameRateDefault = 30;

        /// <summary>
        /// Pal video framerate (fps)
        /// </summary>
        public const int FrameRateDefaulPal = 25;

        /// <summary>
        /// Initializes a new instance of the <see cref="SonyMpeg4CompressionConfig"/> class.
        /// </summary>
        public SonyMpeg4CompressionConfig()
            : base()
        {
            // The PAL resolution of 0x0 matches the other Sony configs.
            ResolutionX = 320;
            ResolutionY = 240;
            ResolutionXPal = 0;
            ResolutionYPal = 0;
            IsImageCropped = false;
            OmnicastValue = 16;
            // The default of 1024 appears in both tables below. FrameRateDefaulPal is not applied
            // by this constructor.
            BitRate = BitRateDefault;
            FrameRate = FrameRateDefault;
            ImageQuality = ImageQualityDefault;
            // Keyframe interval is 3. It is stored as a plain number here, and the declared
            // minimum and maximum keyframe interval of 1 to 5 are not checked by this class.
            KeyframeInterval = KeyFrameIntervalDefault;
            // Variable is stored in BrtCtrl as 0.
            BitRateMode = BitRateMode.Variable;
        }

        /// <summary>
        /// Gets or sets the bitrate.
        /// </summary>
        [XmlElement("Brt")]
        public int BitRate { get; set; }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the quality.
        /// </summary>
        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }

        /// <summary>
        /// Gets or sets the keyframe interval.
        /// </summary>
        [XmlElement("KeyInt")]
        public int KeyframeInterval { get; set; }
        /// <summary>
        /// The serialized value for the Bitrate control mode.
        /// This value is not used by the Client.
        /// </summary>
        [XmlElement("BrtCtrl")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int BitrateControlSerialized { get; set; }

        /// <summary>
        /// Gets or sets the bitrate mode.
        /// </summary>
        [XmlIgnore]
        public BitRateMode BitRateMode
        {
            get
            {
                // Only 0 reads as Variable. Any other stored value reads as Constant.
                return (BitrateControlSerialized == 0) ? BitRateMode.Variable : BitRateMode.Constant;
            }
            set
            {
                // Every value other than Variable is stored as 1.
                BitrateControlSerialized = (value == BitRateMode.Variable) ? 0 : 1;
            }
        }
        
        /// <summary>
        /// Gets the minimum bit rate.
        /// </summary>
        /// <param name="eProtocolVersion">The protocol version.</param>
        /// <returns>The minimum bit rate</returns>
        public static int GetMinBitRate(SonyProtocolVersion eProtocolVersion)
        {
            // This falls back to 0 only if the table is empty. Both tables have a minimum of 64.
            var iMinBitRate = 0;
            // This relies on the table being in ascending order. Here the first element is 64 for
            // every version.
            var discreetBitRates = GetBitRatesDiscreet(eProtocolVersion);
            if (discreetBitRates.Length > 0)
            {
                iMinBitRate = discreetBitRates[0];
            }

            return iMinBitRate;
        }

        /// <summary>
        /// Gets the maximum bit rate.
        /// </summary>
        /// <param name="eProtocolVersion">The protocol version.</param>
        /// <returns>The maximum bit rate</returns>
        public static int GetMaxBitRate(SonyProtocolVersion eProtocolVersion)
        {
            var iMaxBitRate = 0;
            // This takes the last element. Version5 gives 8192 and other versions give 2048.
            var discreetBitRates = GetBitRatesDiscreet(eProtocolVersion);
            if (discreetBitRates.Length > 0)
            {
                iMaxBitRate = discreetBitRates[discreetBitRates.Length - 1];
            }

            return iMaxBitRate;
        }

        /// <summary>
        /// Determines whether the bit rates are discreet.
        /// </summary>
        /// <param name="protocolVersion">The protocol version.</param>
        /// <returns>
        ///   <c>true</c> if [are bit rates discreet] [the specified protocol version]; otherwise, <c>false</c>.
        /// </returns>
        public static bool AreBitRatesDiscreet(SonyProtocolVersion protocolVersion)
        {
            // Only Version4 is treated as non-discrete here. The H264 class also excludes
            // Version6.
            return protocolVersion != SonyProtocolVersion.Version4;
        }

        /// <summary>
        /// Gets the bit rates discreet.
        /// </summary>
        /// <param name="protocolVersion">The protocol version.</param>
        /// <returns>Bit rates discreet</returns>
        public static int[] GetBitRatesDiscreet(SonyProtocolVersion protocolVersion)
        {
            // Every version other than Version5 gets the 64 to 2048 table. These tables are
            // separate from the H264 ones, and the H264 2To4 table also starts at 32. The arrays
            // are shared and mutable.
            return protocolVersion == SonyProtocolVersion.Version5 ? SonyBitRates5 : SonyBitRates2To4;
        }
    }
}
