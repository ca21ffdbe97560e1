/*
 * Describes H.264 settings written under the root VivoH264, with constructor defaults kept for
 * elements missing from the XML. Bitrate, frame rate, quantization and key frame interval are
 * unsigned, so a negative number in the XML makes deserialization fail.
 */
namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    [XmlRoot("VivoH264")]
    public class VivotekH264CompressionConfig : VideoCompressionBaseXml
    {
        public VivotekH264CompressionConfig()
        {
            this.ResolutionX = 352;
            this.ResolutionY = 240;
            this.ResolutionXPal = 0;
            this.ResolutionYPal = 0;
            this.IsImageCropped = false;
            this.BitRate = 384;
            this.FrameRate = 30;
            this.KeyframeInterval = 4;
            this.Quantization = 3;
            this.BitrateControl = true;
        }

        [XmlElement("Brt")]
        public uint BitRate { get; set; }

        [XmlElement("Frt")]
        public uint FrameRate { get; set; }

        [XmlElement("Qtz")]
        public uint Quantization { get; set; }

        [XmlElement("KeyInt")]
        public uint KeyframeInterval { get; set; }

        /// <summary>
        /// BitrateControl reads any nonzero value as true and writes back 1 or 0; the constructor
        /// starts it at 1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("BrtCtrl")]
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
    }
}
