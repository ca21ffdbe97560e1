using System.Linq;
using System.Xml.Serialization;
using Lantedor.Archiver.Common.VideoXmlCaps;
using Lantedor.Serialization;
using Lantedor.Synergis.Common.Config.Enumerations;

namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    /// <summary>
    /// Represents a configuration of a single Sony camera.
    /// </summary>
    [XmlRoot("SonyVideoXMLCfg")]
    public class SonyVideoXmlConfigVideoXmlConfig
    {
        /// <summary>
        /// Gets or sets the op mode.
        /// </summary>
        /// <value>The op mode.</value>
        [XmlElement("OpMode")]
        public uint OpMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ptz coax].
        /// </summary>
        /// <value><c>true</c> if [ptz coax]; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool PtzCoax
        {
            get
            {
                return PtzCoaxSerializable != 0;
            }

            set
            {
                PtzCoaxSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// For serialization purpose only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="PtzCoax" />.
        /// </remarks>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XmlElement("PtzCoax")]
        public int PtzCoaxSerializable { get; set; }

        /// <summary>
        /// Gets or sets the resolution.
        /// </summary>
        /// <value>The resolution.</value>
        [XmlElement("CurrRes")]
        public uint Resolution { get; set; }

        /// <summary>
        /// Gets or sets the tampering.
        /// </summary>
        /// <value>The tampering.</value>
        [XmlElement("Tampering")]
        public uint Tampering { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [VMF events].
        /// </summary>
        /// <value><c>true</c> if [VMF events]; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool VmfEvents
        {
            get
            {
                return VmfEventsSerializable != 0;
            }

            set
            {
                VmfEventsSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// For serialization purposes only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="VmfEvents" />.
        /// </remarks>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XmlElement("VmfEvents")]
        public int VmfEventsSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [wdr].
        /// </summary>
        /// <value><c>true</c> if [wdr]; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool Wdr
        {
            get
            {
                return WdrSerializable != 0;
            }

            set
            {
                WdrSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// For serialization purposes only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="Wdr" />.
        /// </remarks>
        [XmlElement("Wdr")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int WdrSerializable { get; set; }

        /// <summary>
        /// For Mi23s enbale XDNR, type of xdnr.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// if 1, XDNR_Off = 0 XDNR_Normal = 1 XDNR_Session = 2 XDNR_Continue = 3
        /// </remarks>
        [XmlElement("Xdnr")]
        public uint Xdnr { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SonyVideoXmlConfigVideoXmlConfig" /> class.
        /// </summary>
        public SonyVideoXmlConfigVideoXmlConfig()
        {
            // 0 leaves the resolution unset until ApplyVideoPreset chooses one from the caps.
            this.Resolution = 0; // reset
            this.Tampering = 2; // enable
            this.VmfEvents = true; // if supported
            this.Wdr = true;
            this.PtzCoax = false; // [ptzcoax] default value is false as it's invalid if camera is/not ptzoetc.. camera
            this.OpMode = 0; // set it to normal op.
            // XDNR defaults to 3. When it is not set, the bitrate drops by half.
            this.Xdnr = 3; // if not set xdnr drops 50% bitrate
        }

        /// <summary>
        /// Applies optimal resolution to the video configuration.
        /// </summary>
        public static string ApplyVideoPreset(string xmlCaps, string xmlConfig, ResolutionPreset resolution, int frameRate)
        {
            // The caps XML must hold a SupportedResolutions list. The resolution is only chosen
            // from that list.
            SonyVideoXmlCapsVideoXmlCaps videoCaps = SerializationHelper.Deserialize<SonyVideoXmlCapsVideoXmlCaps>(xmlCaps);

            // A null or empty config XML starts from the defaults, so a new camera still gets a
            // resolution.
            SonyVideoXmlConfigVideoXmlConfig config = string.IsNullOrEmpty(xmlConfig) ? new SonyVideoXmlConfigVideoXmlConfig() : SerializationHelper.Deserialize<SonyVideoXmlConfigVideoXmlConfig>(xmlConfig);

            // Empty entries, such as one after a trailing comma, are dropped. Any other entry that
            // is not an integer makes int.Parse throw.
            var suppRes = videoCaps.SupportedResolutions.Split(',');
            // Sorted from largest to smallest. For "3,12,0" this gives [12,3,0].
            var resolutions = suppRes.Where(x => !string.IsNullOrEmpty(x)).Select(int.Parse).OrderBy(x => x).Reverse().ToArray();
            
            int match = -1;
            // With no usable resolutions, the config is returned with its resolution unchanged.
            if (resolutions.Any())
            {
                switch (resolution)
                {
                    case ResolutionPreset.Default:
                        // Default takes the largest code, which is 12 in the example.
                        match = resolutions.First();
                        break;
                    case ResolutionPreset.Full:
                        // Full takes the largest code below 10, which is 3 in the example. If
                        // there is none, it falls back to the smallest code.
                        match = resolutions.Where(x => x < 10).DefaultIfEmpty(-1).First();
                        if (match == -1)
                        {
                            match = resolutions.Reverse().First();
                        }

                        break;
                    case ResolutionPreset.Medium:
                        // Medium takes the largest code of 1 or less, which is 0 in the example.
                        // If there is none, it falls back to the smallest code.
                        match = resolutions.Where(x => x <= 1).DefaultIfEmpty(-1).First();
                        if (match == -1)
                        {
                            match = resolutions.Reverse().First();
                        }

                        break;
                }

                // Presets with no case here leave match at -1, so the resolution stays as it was.
                if (match != -1)
                {
                    config.Resolution = (uint)match;
                }
            }

            // Every other setting is written back exactly as it was deserialized.
            return SerializationHelper.SerializeToCompactXml(config, typeof(SonyVideoXmlConfigVideoXmlConfig));
        }
    }
}
