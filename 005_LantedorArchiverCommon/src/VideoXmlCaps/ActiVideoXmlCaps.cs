using System.Xml;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    /// <summary>
    /// The schema needed by Omnicast to interact with the ActiVideo driver, representing the capabilities.
    /// </summary>
    [XmlRoot("ActiVideoXmlCaps")]
    public class ActiVideoXmlCaps
    {
        public ActiVideoXmlCaps()
        {
            // Empty rather than null, so the element is still written.
            SupportedVideoType = string.Empty;
        }

        [XmlElement("SupportedVidType")]
        public string SupportedVideoType { get; set; }
    }
}
