using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    /// <summary>
    /// Represents a configuration of a single IQeye camera's overlays.
    /// </summary>
    [XmlRoot("IQeyeVideoXMLCfg")]
    public class IQeyeVideoXmlConfigVideoXmlConfig
    {
        /// <summary>
        /// The camera's resolution setting
        /// </summary>
        [XmlElement("CurrRes")]
        public uint Resolution { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IQeyeVideoXmlConfigVideoXmlConfig" /> class.
        /// </summary>
        public IQeyeVideoXmlConfigVideoXmlConfig()
        {
            // New IQeye configs start at resolution setting 1, not 0.
            this.Resolution = 1;
        }
    }
}
