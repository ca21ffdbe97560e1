using System.ComponentModel;
using System.Xml.Serialization;

using Lantedor.Archiver.Common.Enums;

namespace Lantedor.Archiver.Common.CompressionConfig
{
    /// <summary>
    /// XML MPEG4 Video Compression Config
    /// </summary>
    [XmlRoot("AxisMp4")]
    public class AxisMPEG4CompressionConfig : VideoCompressionBaseXml
    {
        /// <summary>
        /// This constructor is used when the CompressionConfig is empty the first time 
        /// the user wants to modify it.
        /// </summary>
        public AxisMPEG4CompressionConfig()
        {
            // New configs start at 320x240, 30 frames per second, quality 50, with a 4-second
            // keyframe interval and a variable bitrate.
            ResolutionX = 320;
            ResolutionY = 240;
            // PAL resolution 0 goes together with the uncropped image that the note below
            // requires.
            ResolutionXPal = 0;
            ResolutionYPal = 0;
            //Note: must always stay false if PAL resolution is 0.
            IsImageCropped = false;
            OmnicastValue = 16;
            FrameRate = 30;
            ImageQuality = 50;
            KeyframeInterval = 4;
            BitrateMode = BitRateMode.Variable;
            Bitrate = 0;
            BitrateModePriority = BitRateModePriority.Framerate;
            ProfileLevel = Mpeg4ProfileLevel.AdvancedSimpleProfileLevel5;
            VideoObjectType = VideoObjectType.AdvancedSimple;
            KeyFrameIntervalMesure = KeyFrameIntervalMesure.Seconds;            
        }

        ///<summary>Framerate</summary> 
        [XmlElement("Frt")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Quantisation mesure of image quality, 0 is best, 100 is worst.
        /// </summary>
        [XmlElement("Qtz")]
        public int ImageQuality { get; set; }

        ///<summary>Keyframe interval in seconds.</summary> 
        [XmlElement("KeyInt")]
        public int KeyframeInterval { get; set; }

        ///<summary>Bitrate mode </summary> 
        [XmlElement("BrtMd")]
        public BitRateMode BitrateMode { get; set; }

        ///<summary>Target Bitrate </summary> 
        [XmlElement("TgtBrt")]
        public int Bitrate { get; set; }

        ///<summary>Bitrate Mode Priority</summary> 
        [XmlElement("BrtMdPty")]
        public BitRateModePriority BitrateModePriority { get; set; }

        ///<summary>Profile and Level setting.</summary> 
        [XmlElement("PfLvl")]
        public Mpeg4ProfileLevel ProfileLevel { get; set; }

        ///<summary>Recording stream mode setting for future VideoObjectType. </summary>
        [XmlElement("VOT")]
        public VideoObjectType VideoObjectType { get; set; }

        /// <summary>
        /// Not serialized itself; the choice is stored as KeyIntFr, where 0 means seconds and any
        /// other value means images.
        /// </summary>
        [XmlIgnore]
        public KeyFrameIntervalMesure KeyFrameIntervalMesure
        {
            get
            {
                // Only 0 reads back as seconds, so a deserialized KeyIntFr of 2 or -1 also reads
                // as images.
                if (KeyframeIntervalFrameSerialized == 0)
                    return KeyFrameIntervalMesure.Seconds;

                return KeyFrameIntervalMesure.Images;
            }
            set
            {
                // Writes 0 for seconds and 1 for images, so setting the property and reading it
                // back returns the same value.
                KeyframeIntervalFrameSerialized = (value == KeyFrameIntervalMesure.Seconds) ? 0 : 1;
            }
        }


        /// <summary>
        /// Hidden from the editor but public so XmlSerializer can write it under the element
        /// KeyIntFr.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("KeyIntFr")]
        public int KeyframeIntervalFrameSerialized { get; set; }
    }
}
