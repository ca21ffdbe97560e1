using System;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    /// <summary>
    /// Represents a single "GE" camera's video overlays configuration.
    /// </summary>
    [XmlRoot("GEVideoXMLCfg")]
    public class GEVideoXmlConfigVideoXmlConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GEVideoXmlConfigVideoXmlConfig" /> class.
        /// </summary>
        public GEVideoXmlConfigVideoXmlConfig()
        {
            // An empty GUID with input 0 means no recording unit has been assigned yet.
            this.RecordingUnitGuid = Guid.Empty;
            this.RecordingUnitInputNumber = 0;
        }

        /// <summary>
        /// Gets or sets the recording unit guid.
        /// </summary>
        /// <value>The recording unit guid.</value>
        [XmlElement("RecUnitGUID")]
        public Guid RecordingUnitGuid { get; set; }

        /// <summary>
        /// Gets or sets the recording unit input number.
        /// </summary>
        /// <value>The recording unit input number.</value>
        [XmlElement("UnitInputNumber")]
        public int RecordingUnitInputNumber { get; set; }
    }
}
