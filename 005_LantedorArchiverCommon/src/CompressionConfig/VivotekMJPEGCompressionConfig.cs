/*
 * Describes MJPEG settings under the root VivoMjp: besides inherited members only frame rate and
 * image quality are stored, and constructor values apply to any element the XML omits.
 */
namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.Xml.Serialization;

    [XmlRoot("VivoMjp")]
    public class VivotekMJPEGCompressionConfig : VideoCompressionBaseXml
    {
        public VivotekMJPEGCompressionConfig()
        {
            this.ResolutionX = 352;
            this.ResolutionY = 240;
            this.ResolutionXPal = 0;
            this.ResolutionYPal = 0;
            this.IsImageCropped = false;
            this.OmnicastValue = 17;
            this.FrameRate = 30;
            this.ImageQuality = 3;
        }

        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }
    }
}
