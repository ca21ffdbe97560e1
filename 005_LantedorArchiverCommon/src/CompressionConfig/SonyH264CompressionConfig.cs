using System.ComponentModel;
using System.Xml.Serialization;
using Lantedor.Archiver.Common.Enums;
using Lantedor.Archiver.Common.UnitXmlConfig;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the Sony H264 compression config
    /// </summary>
    [XmlRoot("SonyH264")]
    public class SonyH264CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SonyH264CompressionConfig"/> class.
        /// </summary>
        public SonyH264CompressionConfig()
            : base()
        {
            ResolutionX = 320;
            ResolutionY = 240;
            ResolutionXPal = 0;
            ResolutionYPal = 0;
            IsImageCropped = false;
            // 16 is the same OmnicastValue as in the Panasonic configs.
            OmnicastValue = 16;
            // 512 appears in both Sony bitrate tables.
            BitRate = 512;
            FrameRate = 30;
            ImageQuality = 8;
            KeyframeInterval = 4;
            // Constant is stored in BrtCtrl as 1.
            BitRateMode = BitRateMode.Constant;
            H264Profile = "baseline";

            // This is set through the raw field, so CbrEnabled starts false. BitRateMode is stored
            // separately in BrtCtrl, and the two values are not kept in sync.
            CbrEnabledSerializable = 0;
            // A BitRateCap of 0 is the default, with no cap value set.
            BitRateCap = 0;
            // This stores 1 in Init. A deserialized object with no Init element reads as false.
            Initialized = true;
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
        /// Gets or sets the CBR enabled status.
        /// </summary>
        [XmlElement("Cbr")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int CbrEnabledSerializable { get; set; }

        /// <summary>
        /// Gets or sets the initialized status.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("Init")]
        public int InitializedSerializable { get; set; }

        /// <summary>
        /// Gets or sets the initialized value.
        /// </summary>
        [XmlIgnore]
        public bool Initialized
        {
            get { return InitializedSerializable != 0; }
            set { InitializedSerializable = (value) ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets the CBR enabled status.
        /// </summary>
        [XmlIgnore]
        public bool CbrEnabled
        {
            get { return CbrEnabledSerializable != 0; }
            set { CbrEnabledSerializable = (value) ? 1 : 0; }
        }
        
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
        /// Gets or sets the H264 profile
        /// </summary>
        [XmlElement("H264Profile")]
        public string H264Profile { get; set; }

        /// <summary>
        /// Gets or sets the bit rate cap.
        /// </summary>
        [XmlElement("MaxBitrate")]
        public int BitRateCap { get; set; }

        /// <summary>
        /// Gets the minimum bit rate.
        /// </summary>
        /// <param name="eProtocolVersion">The protocol version.</param>
        /// <returns>The minimum bit rate</returns>
        public static int GetMinBitRate(SonyProtocolVersion eProtocolVersion)
        {
            // This falls back to 0 only if the table is empty. The shown tables are never empty.
            var iMinBitRate = 0;
            // This takes the first element, which is the minimum only because each table is in
            // ascending order. For example, versions other than Version5 give 32 and Version5
            // gives 64.
            var discreetBitRates = GetBitRatesDiscreet(eProtocolVersion);
            // The result is 0 only if the table is empty. The shown tables are never empty.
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
            // This takes the last element, the largest in an ascending table. Version5 gives 8192
            // and other versions give 2048.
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
            // Version4 and Version6 are not treated as discrete. Even so, GetMin and GetMax still
            // bound them with the 32 to 2048 table, since GetBitRatesDiscreet only singles out
            // Version5. The MPEG4 class excludes only Version4.
            return protocolVersion != SonyProtocolVersion.Version4 && protocolVersion != SonyProtocolVersion.Version6;
        }

        /// <summary>
        /// The values of the valid sony bit rates.
        /// </summary>
        public static readonly int[] SonyBitRates2To4 = new int[] { 32, 64, 128, 256, 384, 512, 768, 1024, 1536, 2048 };

        /// <summary>
        /// The values of the valid sony bit rates.
        /// </summary>
        public static readonly int[] SonyBitRates5 = new int[] { 64, 128, 256, 384, 512, 768, 1024, 1536, 2048, 3072, 4096, 5120, 6144, 7168, 8192 };


        /// <summary>
        /// Gets the bit rates discreet.
        /// </summary>
        /// <param name="protocolVersion">The protocol version.</param>
        /// <returns>Bit rates discreet</returns>
        public static int[] GetBitRatesDiscreet(SonyProtocolVersion protocolVersion)
        {
            // Every version other than Version5, including Version4 and Version6, gets the 2To4
            // table. The arrays are public and mutable, and callers receive the shared instance,
            // so a caller that changes an element changes it for every caller.
            return protocolVersion == SonyProtocolVersion.Version5 ? SonyBitRates5 : SonyBitRates2To4;
        }
    }
}
