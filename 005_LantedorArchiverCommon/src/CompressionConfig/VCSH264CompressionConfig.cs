namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.Xml.Serialization;
    using Lantedor.Archiver.Common.Enums;

    /// <summary>
    /// This class represents the configuration of a transcoded video stream for the VCS H.264 codec.
    /// </summary>
    [XmlRoot("VCSH264")]
    public class VCSH264CompressionConfig : VCSH26XCompressionConfig
    {
    }    
}
