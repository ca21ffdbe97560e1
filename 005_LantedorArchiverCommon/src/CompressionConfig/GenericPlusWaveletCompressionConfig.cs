/*
 * Holds wavelet compression settings for XML; it changes only the default resolutions: 360 by 243,
 * with 360 by 288 for the PAL pair.
 */
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// XML Wavelet Video Compression Config
    /// </summary>
    [XmlRoot("GPWvlt")]
    public class GenericPlusWaveletCompressionConfig : VideoCompressionBaseXml
    {
        public GenericPlusWaveletCompressionConfig()
        {
            ResolutionX = 360;
            ResolutionY = 243;
            ResolutionXPal = 360;
            ResolutionYPal = 288;
        }
    }
}
