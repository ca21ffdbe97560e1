namespace Lantedor.Archiver.Common.CompressionConfig
{
    using System.Xml.Serialization;
    using Lantedor.Archiver.Common.Enums;

    /// <summary>
    /// This class represents the configuration of a transcoded video stream for the VCS MPEG-4 codec.
    /// </summary>
    [XmlRoot("VCSMp4")]
    public class VCSMPEG4CompressionConfig : VCSH26XCompressionConfig
    {
    }
}
