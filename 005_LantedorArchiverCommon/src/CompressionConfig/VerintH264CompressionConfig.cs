/*
 * Describes one H.264 compression setting as XML under the root SSH264, with short element names
 * such as Brt, Qtz and KeyInt. XmlSerializer creates it through the parameterless constructor, so
 * the defaults set there remain for any element the XML leaves out. The bitrate control flag and
 * the key frame interval unit are kept as integers for the XML and reached through an XmlIgnore
 * bool and enum that read and write those integers.
 */
namespace Lantedor.Archiver.Common.CompressionConfig
{
    using Lantedor.Archiver.Common.Enums;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [XmlRoot("SSH264")]
    public class VerintH264CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// Assigning BitrateControl and KeyFrameIntervalMesure here goes through their setters, so
        /// both serialized integers start at 0.
        /// </summary>
        public VerintH264CompressionConfig()
        {
            this.ResolutionX = 352;
            this.ResolutionY = 240;
            this.ResolutionXPal = 352;
            this.ResolutionYPal = 288;
            this.IsImageCropped = false;
            this.OmnicastValue = 2;
            this.BitRate = 600;
            this.FrameRate = 30;
            this.ImageQuality = 8;
            this.InputFilterMode = InputFilterMode.Medium;
            this.KeyframeInterval = 4;
            this.BitrateControl = false;
            this.CompressionMode = VerintCompressionMode.Sm4;
            this.KeyFrameIntervalMesure = KeyFrameIntervalMesure.Seconds;
        }

        [XmlElement("Brt")]
        public int BitRate { get; set; }

        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }

        [XmlElement("InFlt")]
        public InputFilterMode InputFilterMode { get; set; }

        [XmlElement("KeyInt")]
        public int KeyframeInterval { get; set; }

        /// <summary>
        /// Any nonzero value reads as true through BitrateControl: a stored 2 loads as true and
        /// becomes 1 once the bool is assigned.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), XmlElement("BrtCtrl")]
        public int BitrateControlSerialized { get; set; }

        [XmlIgnore]
        public bool BitrateControl
        {
            get
            {
                return (this.BitrateControlSerialized != 0);
            }
            set
            {
                this.BitrateControlSerialized = value ? 1 : 0;
            }
        }

        [XmlElement("CompMd")]
        public VerintCompressionMode CompressionMode { get; set; }

        /// <summary>
        /// Zero means the interval is counted in seconds and any other value means images; the
        /// setter writes only 0 or 1, and every enum value other than Seconds maps to 1.
        /// </summary>
        [XmlElement("KeyIntFr"), EditorBrowsable(EditorBrowsableState.Never)]
        public int KeyframeIntervalFrameSerialized { get; set; }

        [XmlIgnore]
        public KeyFrameIntervalMesure KeyFrameIntervalMesure
        {
            get
            {
                return ((this.KeyframeIntervalFrameSerialized == 0) ? KeyFrameIntervalMesure.Seconds : KeyFrameIntervalMesure.Images);
            }
            set
            {
                this.KeyframeIntervalFrameSerialized = (value == KeyFrameIntervalMesure.Seconds) ? 0 : 1;
            }
        }
    }
}
