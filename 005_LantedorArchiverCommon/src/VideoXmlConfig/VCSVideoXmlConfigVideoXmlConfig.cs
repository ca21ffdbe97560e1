using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Lantedor.Archiver.Common.VideoXmlCaps;
using Lantedor.Serialization;
using Lantedor.Synergis.Common.Config.Enumerations;

namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    /// <summary>
    /// This class is used to serialize/deserialize the Configuration part of the VCS Video Xml .
    /// </summary>
    [XmlRoot("VCSVideoXMLCfg")]
    public class VCSVideoXmlConfigVideoXmlConfig
    {
        #region Properties

        /// <summary>
        /// Gets or sets the type of the coder 1 video.
        /// </summary>
        /// <value>The type of the coder 1 video.</value>
        [XmlElement("Coder1VidType")]
        public uint Coder1VidType { get; set; }

        /// <summary>
        /// Gets or sets the type of the coder 2 video.
        /// </summary>
        /// <value>The type of the coder 2 video.</value>
        [XmlElement("Coder2VidType")]
        public uint Coder2VidType { get; set; }

        /// <summary>
        /// Gets or sets the type of the coder 3 video.
        /// </summary>
        /// <value>The type of the coder 3 video.</value>
        [XmlElement("Coder3VidType")]
        public uint Coder3VidType { get; set; }

        /// <summary>
        /// Gets or sets the base operator mode combination.
        /// </summary>
        /// <value>The base operator mode combination.</value>
        [XmlElement("BaseOpModeCombination")]
        public string BaseOpModeCombination { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is PTZ over coax enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is PTZ over coax enabled; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool IsPtzOverCoaxEnabled
        {
            get
            {
                // Any nonzero PoCE value counts as enabled, not only 1.
                return IsPtzOverCoaxEnabledSerializable != 0;
            }
            set
            {
                // PoCE is stored as an int, so the setter writes 0 or 1.
                IsPtzOverCoaxEnabledSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is PTZ over coax enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is PTZ over coax enabled; otherwise, <c>false</c>.
        /// </value>
        [XmlElement("PoCE")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int IsPtzOverCoaxEnabledSerializable { get; set; }
        
        /// <summary>
        /// Gets or sets the type of the video input format for multiahead camera.
        /// 
        /// Value may be one of the following:
        /// 
        /// ~~~~
        ///   Value               # Num Video Streams    # Display Video Format          Notes 
        /// 0x80000000 No Signal,      0
        /// 0x00000001 1CH             1
        /// 0x00000002 4CH             4
        /// 0x00000004 9CH             9
        /// 0x00000008 16CH            16
        /// 0x00000010 8CH+8CH         16                Dual Quad Multilink test mode
        /// 0x00000020 QUAD Multi-ahead 128 x 120 (Type 1) 4
        /// 0x00000040 QUAD Multi-ahead 128 x 240 (Type 2) 4
        /// 0x00000800 QUAD Multi-ahead 64 x 480 (Type 3)  4
        /// 0x00000910 PC3162          PC/3162            1
        /// 0x00000920 PC4162          PC/4162            1
        /// 0x00000930 PC4182          PC/4182/4182-HR    2
        /// 0x00000A10 TST4182         TST/4182           2
        /// 0x00000A20 TST41A2         TST/4182-1/3162    2
        /// 0x00000A30 TST8162         TST/8162           2
        /// ~~~~
        /// </summary>
        /// <value>The type of the video input format.</value>
        [XmlElement("VideoInputFormatEx")]
        public uint VideoInputFormatEx { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="VCSVideoXmlConfigVideoXmlConfig"/> class.
        /// </summary>
        public VCSVideoXmlConfigVideoXmlConfig()
        {
            Coder1VidType = 0;
            Coder2VidType = 0;
            Coder3VidType = 0;
            BaseOpModeCombination = string.Empty;
            // This goes through the bool wrapper, so PoCE starts at 0.
            IsPtzOverCoaxEnabled = false;
        }

        /// <summary>
        /// Applies the video preset.
        /// </summary>
        /// <param name="xmlCaps">The XML caps.</param>
        /// <param name="xmlConfig">The XML config.</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="frameRate">The frame rate.</param>
        /// <returns>Xml Config</returns>
        public static string ApplyVideoPreset(string xmlCaps, string xmlConfig, ResolutionPreset resolution, int frameRate)
        {
            var caps = SerializationHelper.Deserialize<VCSVideoXmlCapsVideoXmlCaps>(xmlCaps);
            // With no existing config, a default one is used, so only BaseOpModeCombination can
            // differ from the defaults in the output.
            var config = string.IsNullOrEmpty(xmlConfig) ?
                new VCSVideoXmlConfigVideoXmlConfig() :
                SerializationHelper.Deserialize<VCSVideoXmlConfigVideoXmlConfig>(xmlConfig);

            // Modes are sorted by BaseOpModeTuple's own ordering, then reversed, so the first
            // element is the greatest and the last is the least. Empty entries from a trailing or
            // doubled ';' are dropped.
            var opModes =
                caps.BaseOpModesList.Split(new[] { ';' })
                    .Where(x => !string.IsNullOrEmpty(x))
                    .Select(x => new BaseOpModeTuple(x))
                    .OrderBy(x => x)
                    .Reverse()
                    .ToArray();

            // If the caps list no modes, the config is written back with its BaseOpModeCombination
            // unchanged.
            if (opModes.Any())
            {
                BaseOpModeTuple targetOpMode = null;
                // Presets not handled here leave targetOpMode null, so the existing combination is
                // kept.
                switch (resolution)
                {
                    //Highest
                    case ResolutionPreset.Highest:
                        targetOpMode = opModes.FirstOrDefault();
                        break;

                    //High
                    case ResolutionPreset.High:
                        // This takes the greatest mode whose first stream is below 720p. If no
                        // mode qualifies, it falls back to the least mode, the same choice as
                        // Medium.
                        targetOpMode = opModes.FirstOrDefault(x => x.Stream1.IsLessThan720p())
                                       ?? opModes.Reverse().FirstOrDefault();
                        break;

                    //Medium
                    case ResolutionPreset.Medium:
                        // Reverse restores ascending order, so this is the least mode.
                        targetOpMode = opModes.Reverse().FirstOrDefault();
                        break;
                }
                if (targetOpMode != null)
                {
                    config.BaseOpModeCombination = targetOpMode.ToString();
                }
            }

            return SerializationHelper.SerializeToCompactXml(config, typeof(VCSVideoXmlConfigVideoXmlConfig));
        }
    }
}
