namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.Xml.Serialization;

    [XmlRoot("VivoMjp")]
    public class VivotekMJPEGCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// PAL resolution stays zero; OmnicastValue is 0x11, which is 17.
        /// </summary>
        public VivotekMJPEGCompressionConfig()
        {
            base.ResolutionX = 352;
            base.ResolutionY = 240;
            base.ResolutionXPal = 0;
            base.ResolutionYPal = 0;
            base.IsImageCropped = false;
            base.OmnicastValue = 17;
            this.FrameRate = 30;
            this.ImageQuality = 3;
        }

        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }
    }
}
