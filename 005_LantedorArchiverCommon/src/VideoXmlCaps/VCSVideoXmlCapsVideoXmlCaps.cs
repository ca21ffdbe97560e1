using System;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    /// <summary>
    /// Represents a single Bosch camera's video overlays capabilities.
    /// </summary>
    [XmlRoot("VCSVideoXmlCaps")]
    public class VCSVideoXmlCapsVideoXmlCaps
    {
        /// <summary>
        /// Gets or sets the base op modes list.
        /// </summary>
        /// <value>The base op modes list.</value>
        [XmlElement("BaseOpModesList")]
        public string BaseOpModesList { get; set; }

        /// <summary>
        /// Gets or sets the coder1 bosch id.
        /// </summary>
        /// <value>The coder1 bosch id.</value>
        [XmlElement("Coder1BoschId")]
        public UInt32 Coder1BoschId { get; set; }

        /// <summary>
        /// Gets or sets the coder1 supported vid type.
        /// </summary>
        /// <value>The coder1 supported vid type.</value>
        [XmlElement("Coder1SupportedVidType")]
        public string Coder1SupportedVidType { get; set; }

        /// <summary>
        /// Gets or sets the coder2 bosch id.
        /// </summary>
        /// <value>The coder2 bosch id.</value>
        [XmlElement("Coder2BoschId")]
        public UInt32 Coder2BoschId { get; set; }

        /// <summary>
        /// Gets or sets the coder2 supported vid type.
        /// </summary>
        /// <value>The coder2 supported vid type.</value>
        [XmlElement("Coder2SupportedVidType")]
        public string Coder2SupportedVidType { get; set; }

        /// <summary>
        /// Gets or sets the coder3 bosch id.
        /// </summary>
        /// <value>The coder3 bosch id.</value>
        [XmlElement("Coder3BoschId")]
        public UInt32 Coder3BoschId { get; set; }

        /// <summary>
        /// Gets or sets the coder3 supported vid type.
        /// </summary>
        /// <value>The coder3 supported vid type.</value>
        [XmlElement("Coder3SupportedVidType")]
        public string Coder3SupportedVidType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [force mjpeg to second stream].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [force mjpeg to second stream]; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool ForceMjpegToSecondStream
        {
            // A missing ForceMjpegToSecondStream element deserializes as 0 and reads as false. The
            // constructor default of true only applies to new instances.
            get
            {
                return ForceMjpegToSecondStreamSerializable != 0;
            }

            set
            {
                ForceMjpegToSecondStreamSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// For serialization purposes only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="ForceMjpegToSecondStream" />.
        /// </remarks>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XmlElement("ForceMjpegToSecondStream")]
        public int ForceMjpegToSecondStreamSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this camera support PoCS.
        /// </summary>
        /// <value><c>true</c> if this instance is poc ss supported; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool IsPtzOverCoaxSupported
        {
            // Stored under the PoCS element. Any nonzero value means PTZ over coax is supported.
            get { return IsPtzOverCoaxSupportedSerializable != 0; }
            set { IsPtzOverCoaxSupportedSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// For serialization purposes only.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// Do not use, always use <see cref="IsPtzOverCoaxSupported" />.
        /// </remarks>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XmlElement("PoCS")]
        public int IsPtzOverCoaxSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets the stream1 resolutions.
        /// </summary>
        /// <value>The stream1 resolutions.</value>
        [XmlElement("Stream1Resolutions")]
        public UInt32 Stream1Resolutions { get; set; }

        /// <summary>
        /// Gets or sets the stream2 resolutions.
        /// </summary>
        /// <value>The stream2 resolutions.</value>
        [XmlElement("Stream2Resolutions")]
        public UInt32 Stream2Resolutions { get; set; }

        /// <summary>
        /// Gets or sets the video input format ex list.
        /// </summary>
        /// <value>The video input format ex list.</value>
        [XmlElement("VideoInputFormatExList")]
        public string VideoInputFormatExList { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VCSVideoXmlCapsVideoXmlCaps" /> class.
        /// </summary>
        public VCSVideoXmlCapsVideoXmlCaps()
        {
            // String fields start empty rather than null, so callers can parse them without a null
            // check.
            this.Coder1SupportedVidType = string.Empty;
            this.Coder2SupportedVidType = string.Empty;
            this.Coder3SupportedVidType = string.Empty;
            this.Coder1BoschId = 0;
            this.Coder2BoschId = 0;
            this.Coder3BoschId = 0;
            // Forcing MJPEG onto the second stream is the only capability that defaults to on.
            this.ForceMjpegToSecondStream = true;

            // Zero resolutions and an empty mode list mean nothing is known until caps are read.
            this.BaseOpModesList = string.Empty;
            this.Stream1Resolutions = 0;
            this.Stream2Resolutions = 0;
            this.VideoInputFormatExList = string.Empty;
            this.IsPtzOverCoaxSupported = false;
        }
    }
}
