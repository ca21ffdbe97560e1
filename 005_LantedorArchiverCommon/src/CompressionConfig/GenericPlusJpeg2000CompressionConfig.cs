using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// Serialized under the root GenericPlusJpeg2000; the crop values are fractions of the full
    /// image.
    /// </summary>
    [XmlRoot("GenericPlusJpeg2000")]
    public class GenericPlusJpeg2000CompressionConfig : VideoCompressionBaseXml
    {
        public GenericPlusJpeg2000CompressionConfig()
        {
            ResolutionX = 320;
            ResolutionY = 240;
            IsImageCropped = false;
            OmnicastValue = 16;
            FrameRate = 30;
            ImageQuality = 80;
            // Origin 0,0 with width and height ratios of 1 selects the whole image, so cropping
            // starts out with no effect.
            CropXRatio = 0;
            CropYRatio = 0;
            CropheightRatio = 1;
            CropWidthRatio = 1;
        }

        ///<summary>Framerate</summary> 
        [XmlElement("Frt")]
        public int FrameRate { set; get; }

        /// <summary>
        /// Quality in percentage, 100 is best and 1 is worst.
        /// The higher the number the better the image quality.
        /// </summary>
        [XmlElement("Qua")]
        public int ImageQuality { set; get; }

        ///<summary>CropXRatio </summary> 
        [XmlElement("CropXRatio")]
        public double CropXRatio { set; get; }

        ///<summary>CropYRatio</summary> 
        [XmlElement("CropYRatio")]
        public double CropYRatio { set; get; }

        ///<summary> CropHeightRatio. </summary> 
        [XmlElement("CropHeightRatio")]
        public double CropheightRatio { set; get; }

        ///<summary> CropWidthRatio </summary> 
        [XmlElement("CropWidthRatio")]
        public double CropWidthRatio { set; get; }
    }
}
