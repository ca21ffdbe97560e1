using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// This class describes the Sim compression config
    /// </summary>
    [XmlRoot("Sim")]
    public class SimCompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimCompressionConfig"/> class.
        /// </summary>
        public SimCompressionConfig()
            : base()
        {
            // The booleans are written through their wrappers, so the XML holds 1 and 0 here.
            UseDefaultEncoderConfig = true;
            IndependantStreamingThread = false;
            // The file name starts empty, not null, so XmlSerializer writes an empty VideoFile
            // element instead of leaving it out.
            VideoFile = string.Empty;
        }

        /// <summary>
        /// Gets or sets the use default encoder config flag.
        /// </summary>
        [XmlElement("DefEncCfg")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int UseDefaultEncoderConfigSerializable { get; set; }

        /// <summary>
        /// Gets or sets use the default encoding config.
        /// </summary>
        [XmlIgnore]
        public bool UseDefaultEncoderConfig
        {
            // Any nonzero stored value reads as true. A missing element deserializes as 0, which
            // is false, even though the constructor default is true.
            get { return UseDefaultEncoderConfigSerializable != 0; }
            set { UseDefaultEncoderConfigSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets the independant sthreadmeId flag.
        /// </summary>
        [XmlElement("IndepThread")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int IndependantStreamingThreadSerializable { get; set; }

        /// <summary>
        /// Gets or sets the streamId thread indipendence.
        /// </summary>
        [XmlIgnore]
        public bool IndependantStreamingThread
        {
            get { return IndependantStreamingThreadSerializable != 0; }
            // The setter always writes 0 or 1.
            set { IndependantStreamingThreadSerializable = value? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets the video file.
        /// </summary>
        [XmlElement("VideoFile")]
        public string VideoFile { get; set; }
    }
}
