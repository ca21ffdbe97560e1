/*
 * Describes MPEG-4 settings under the root VivoMp4, keeping constructor defaults for elements
 * absent from the XML. The bitrate mode is exposed as a BitRateMode value but serialized only as
 * the integer element BrtCtrl.
 */
namespace Lantedor.Archiver.Common.CompressionConfig
{
    using Lantedor.Archiver.Common.Enums;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [XmlRoot("VivoMp4")]
    public class VivotekMPEG4CompressionConfig : VideoCompressionBaseXml
    {
        public VivotekMPEG4CompressionConfig()
        {
            this.ResolutionX = 352;
            this.ResolutionY = 240;
            this.ResolutionXPal = 0;
            this.ResolutionYPal = 0;
            this.IsImageCropped = false;
            this.OmnicastValue = 17;
            this.BitRate = 384;
            this.FrameRate = 30;
            this.ImageQuality = 3;
            this.KeyframeInterval = 4;
            this.BitRateMode = BitRateMode.Constant;
        }

        [XmlElement("Brt")]
        public int BitRate { get; set; }

        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }

        [XmlElement("KeyInt")]
        public int KeyframeInterval { get; set; }

        /// <summary>
        /// 0 maps to Variable and every other value to Constant; the setter writes 1 only for
        /// Constant, so the constructor's Constant default stores 1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("BrtCtrl")]
        public int BitrateControlSerialized { get; set; }

        [XmlIgnore]
        public BitRateMode BitRateMode
        {
            get
            {
                return ((this.BitrateControlSerialized == 0) ? BitRateMode.Variable : BitRateMode.Constant);
            }
            set
            {
                this.BitrateControlSerialized = (value == BitRateMode.Constant) ? 1 : 0;
            }
        }
    }
}
