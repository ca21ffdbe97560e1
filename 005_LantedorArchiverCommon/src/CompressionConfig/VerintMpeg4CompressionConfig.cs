/*
 * Describes one MPEG-4 compression setting under the root SSMp4, with the element names Brt, Frt,
 * Qtz, InFlt, KeyInt, BrtCtrl, CompMd and KeyIntFr. Values set by the constructor remain whenever
 * the XML lacks the matching element, because XmlSerializer builds the object through that
 * constructor first. Two settings are exposed as a bool and an enum but serialized only as the
 * integers behind them.
 */
namespace Lantedor.Archiver.Common.CompressionConfig
{
    using Lantedor.Archiver.Common.Enums;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [XmlRoot("SSMp4")]
    public class VerintMpeg4CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// BitrateControl and KeyFrameIntervalMesure are assigned through their setters, leaving
        /// BrtCtrl and KeyIntFr at 0.
        /// </summary>
        public VerintMpeg4CompressionConfig()
        {
            this.ResolutionX = 352;
            this.ResolutionY = 240;
            this.ResolutionXPal = 352;
            this.ResolutionYPal = 288;
            this.IsImageCropped = false;
            this.OmnicastValue = 2;
            this.BitRate = 600;
            this.FrameRate = 30;
            this.ImageQuality = 8;
            this.InputFilterMode = InputFilterMode.Medium;
            this.KeyframeInterval = 4;
            this.BitrateControl = false;
            this.CompressionMode = VerintCompressionMode.Sm4;
            this.KeyFrameIntervalMesure = KeyFrameIntervalMesure.Seconds;
        }

        [XmlElement("Brt")]
        public int BitRate { get; set; }

        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }

        [XmlElement("InFlt")]
        public InputFilterMode InputFilterMode { get; set; }

        [XmlElement("KeyInt")]
        public int KeyframeInterval { get; set; }

        /// <summary>
        /// BitrateControl treats every nonzero value as true, so 5 from the XML loads as true and
        /// is stored as 1 after the bool is set.
        /// </summary>
        [XmlElement("BrtCtrl"), EditorBrowsable(EditorBrowsableState.Never)]
        public int BitrateControlSerialized { get; set; }

        [XmlIgnore]
        public bool BitrateControl
        {
            get
            {
                return (this.BitrateControlSerialized != 0);
            }
            set
            {
                this.BitrateControlSerialized = value ? 1 : 0;
            }
        }

        [XmlElement("CompMd")]
        public VerintCompressionMode CompressionMode { get; set; }

        /// <summary>
        /// 0 stands for seconds and anything else for images; writing Seconds stores 0, and writing
        /// any other enum value stores 1.
        /// </summary>
        [XmlElement("KeyIntFr"), EditorBrowsable(EditorBrowsableState.Never)]
        public int KeyframeIntervalFrameSerialized { get; set; }

        [XmlIgnore]
        public KeyFrameIntervalMesure KeyFrameIntervalMesure
        {
            get
            {
                return ((this.KeyframeIntervalFrameSerialized == 0) ? KeyFrameIntervalMesure.Seconds : KeyFrameIntervalMesure.Images);
            }
            set
            {
                this.KeyframeIntervalFrameSerialized = (value == KeyFrameIntervalMesure.Seconds) ? 0 : 1;
            }
        }
    }
}
