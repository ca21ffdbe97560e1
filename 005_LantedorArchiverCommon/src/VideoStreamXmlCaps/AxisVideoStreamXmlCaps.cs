/*
 * Describes video stream capabilities that XmlSerializer maps to and from XML: two MPEG-4 feature
 * flags, stored as 0 or 1 in int elements with bool wrappers, and two free-text lists. The
 * constructor sets both flags false and both strings empty. XmlSerializer runs it before reading,
 * so those values remain for any element the XML omits.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoStreamXmlCaps
{
    [XmlRootAttribute("AxisVideoStreamXmlCaps")]
    public class AxisVideoStreamXmlCaps
    {
        public AxisVideoStreamXmlCaps()
        {
            // Fill in the predefined values for the :
            Mpeg4ProfileLevelSupported = false;
            Mpeg4VotSupported = false;
            PaletteList = string.Empty;
            H264Profiles = string.Empty;   
        }

        #region serialized props

        [XmlElement("Mp4PL"), EditorBrowsable(EditorBrowsableState.Never)]
        public int Mpeg4ProfileLevelSupportedSerialization { get; set; }

        [XmlIgnore]
        public bool Mpeg4ProfileLevelSupported
        {
            get
            {
                // Any nonzero number in the Mp4PL element reads as true; the setter writes back
                // only 0 or 1.
                return Mpeg4ProfileLevelSupportedSerialization != 0;
            }

            set
            {
                Mpeg4ProfileLevelSupportedSerialization = value ? 1 : 0;
            }
        }

        [XmlElement("H264Profiles")]
        public string H264Profiles { get; set; }
    
        [XmlElement("Mp4VOT"), EditorBrowsable(EditorBrowsableState.Never)]
        public int Mpeg4VotSupportedSerialization { get; set; }

        [XmlIgnore]
        public bool Mpeg4VotSupported
        {
            get
            {
                return Mpeg4VotSupportedSerialization != 0;
            }

            set
            {
                Mpeg4VotSupportedSerialization = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Both this list and H264Profiles are opaque strings here; no separator or format is
        /// parsed in this class.
        /// </summary>
        [XmlElement("PalList")]
        public string PaletteList { get; set; }

        #endregion
    }
}
