namespace Lantedor.Archiver.Common.CamFiles
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents an xml configuration file of the add unit by URL dialog
    /// </summary>
    [XmlRoot("AddJpegUnitXMLConfig")]
    public class AddGenericUnitXmlConfig
    {
        /// <summary>
        /// Gets or sets manufacturer device
        /// </summary>
        /// <value>device's manufacturer</value>
        [XmlElement("Manufacturer")]
        public string MANUFACTURER { get; set; }

        /// <summary>
        /// Gets or sets product type of the device
        /// </summary>
        /// <value>product type</value>
        [XmlElement("ProductType")]
        public string PRODUCTTYPE { get; set; }

        /// <summary>
        /// Gets or sets product description of the device
        /// </summary>
        /// <value>product description</value>
        [XmlElement("ProductDescription")]
        public string PRODUCTDESCRIPTION { get; set; }

        /// <summary>
        /// Gets or sets configuration URL to launch the IE window
        /// </summary>
        /// <value>config URL</value>
        [XmlElement("ConfigURL")]
        public string CONFIGURL { get; set; }

        /// <summary>
        /// Gets or sets ping url
        /// </summary>
        /// <value>ping URL</value>
        [XmlElement("PingURL")]
        public string PINGURL { get; set; }

        /// <summary>
        /// Gets or sets number of input channels user can configure for a specific system.
        /// </summary>
        /// <value>number of input</value>
        [XmlElement("InputNumber")]
        public uint INPUTNUMBER { get; set; }

        /// <summary>
        /// Gets or sets JPEG URL
        /// </summary>
        /// <value>JPEG URLs</value>
        [XmlElement("JpegURLs")]
        public string JPEGURLS { get; set; }

        /// <summary>
        /// Gets or sets MJPEG URL
        /// </summary>
        /// <value>MJPEG URL</value>
        [XmlElement("MjpegURLs")]
        public string MJPEGURLS { get; set; }

        /// <summary>
        /// Gets or sets JMPEG port number in case where no URL is used
        /// </summary>
        /// <value>MJPEG Port</value>
        [XmlElement("MjpegPorts")]
        public string MJPEGPORTS { get; set; }

        /// <summary>
        /// Gets or sets MJPEG boundary
        /// </summary>
        /// <value>MJPEG Boundary</value>
        [XmlElement("MjpegBoundary")]
        public string MJPEGBOUNDARY { get; set; }

        /// <summary>
        /// Gets or sets protocol ID that should be used to activate the PTZ control buttons
        /// </summary>
        /// <value>PTZ protocol Id</value>
        [XmlElement("PTZProtocolID")]
        public uint PTZPROTOCOLID { get; set; }

        /// <summary>
        /// Gets the serialized value of external browser capability
        /// </summary>
        /// <remarks>This property is used by the serialization mechanism.</remarks>
        /// <value>serialized value of external browser capability</value>
        [XmlElement("ExternalBrowser")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int EXTERNALBROWSERSerializable { get; set; }

        /// <summary>
        /// Gets or sets the boolean value of the external browser capability
        /// </summary>
        /// <value>external browser</value>
        [XmlIgnore]
        public bool EXTERNALBROWSER
        {
            // Any nonzero stored value reads as true, not only 1. A file holding 2 therefore reads
            // as true, but it is written back as 1 if this property is ever set.
            get
            {
                return this.EXTERNALBROWSERSerializable != 0;
            }

            // This stores 1 or 0, because the element is serialized as an integer rather than as
            // the words true or false.
            set
            {
                this.EXTERNALBROWSERSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets the serialized value of redundant archiving capability
        /// </summary>
        /// <remarks>This property is used by the serialization mechanism.</remarks>
        /// <value>serialized value of redundant archiving capability</value>
        [XmlElement("RedundantArchiving")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int REDUNDANTARCHIVINGSerializable { get; set; }

        /// <summary>
        /// Gets or sets the boolean value of the redundant archiving capability value
        /// </summary>
        /// <value>redundant archiving</value>
        [XmlIgnore]
        public bool REDUNDANTARCHIVING
        {
            // Any nonzero stored value reads as true. Only 0 in the RedundantArchiving element
            // means the capability is off.
            get
            {
                return this.REDUNDANTARCHIVINGSerializable != 0;
            }

            // The value is written as 1 or 0 to keep the integer form of the RedundantArchiving
            // element.
            set
            {
                this.REDUNDANTARCHIVINGSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets MJPEG RTSP URLs
        /// </summary>
        /// <value>MJPEG RTSP URLs</value>
        [XmlElement("MjpegRTSPURLs")]
        public string MJPEG_RTSPURLS { get; set; }

        /// <summary>
        /// Gets or sets MJPEG RTSP ports
        /// </summary>
        /// <value>MJPEG RTSP ports</value>
        [XmlElement("MjpegRTSPPorts")]
        public string MJPEG_RTSPPORTS { get; set; }

        /// <summary>
        /// Gets or sets MJPEG RTSP connection type
        /// </summary>
        /// <value>MJPEG RTSP connection type</value>
        [XmlElement("MjpegConnectionType")]
        public uint MJPEG_SUPPORTEDCONNECTIONTYPE { get; set; }

        /// <summary>
        /// Gets or sets MJPEG RTSP motion detection
        /// </summary>
        /// <value>MJPEG RTSP motion detection</value>
        [XmlElement("MjpegMotionDetection")]
        public uint MJPEG_MOTIONDETECTIONSUPPORTED { get; set; }

        /// <summary>
        /// Gets or sets MPEG4 RTSP URLs
        /// </summary>
        /// <value>MPEG4 RTSP URLs</value>
        [XmlElement("Mpeg4RTSPURLs")]
        public string MPEG4_RTSPURLS { get; set; }

        /// <summary>
        /// Gets or sets MPEG4 RTSP ports
        /// </summary>
        /// <value>MPEG4 RTSP ports</value>
        [XmlElement("Mpeg4RTSPPorts")]
        public string MPEG4_RTSPPORTS { get; set; }

        /// <summary>
        /// Gets or sets MPEG4 RTSP connection type
        /// </summary>
        /// <value>MPEG4 RTSP connection type</value>
        [XmlElement("Mpeg4ConnectionType")]
        public uint MPEG4_SUPPORTEDCONNECTIONTYPE { get; set; }

        /// <summary>
        /// Gets or sets MPEG4 RTSP Motion detection
        /// </summary>
        /// <value>MPEG4 RTSP Motion detection</value>
        [XmlElement("Mpeg4MotionDetection")]
        public uint MPEG4_MOTIONDETECTIONSUPPORTED { get; set; }

        /// <summary>
        /// Gets or sets H.264 RTSP URLs
        /// </summary>
        /// <value>H.264 RTSP URLs</value>
        [XmlElement("H264RTSPURLs")]
        public string H264_RTSPURLS { get; set; }

        /// <summary>
        /// Gets or sets H.264 RTSP ports
        /// </summary>
        /// <value>H.264 RTSP ports</value>
        [XmlElement("H264RTSPPorts")]
        public string H264_RTSPPORTS { get; set; }

        /// <summary>
        /// Gets or sets H.264 RTSP connection type
        /// </summary>
        /// <value> H.264 RTSP connection type</value>
        [XmlElement("H264ConnectionType")]
        public uint H264_SUPPORTEDCONNECTIONTYPE { get; set; }

        /// <summary>
        /// Gets or sets H.264 RTSP motion detection
        /// </summary>
        /// <value>H.264 RTSP motion detection</value>
        [XmlElement("H264MotionDetection")]
        public uint H264_MOTIONDETECTIONSUPPORTED { get; set; }

        /// <summary>
        /// Gets or sets RTSP keep alive timer
        /// </summary>
        /// <value>RTSP keep alive timer</value>
        [XmlElement("RTSPKeepAliveTimer")]
        public uint RTSPKEEPALIVETIMER { get; set; }

        /// <summary>
        /// Gets or sets RTCP keep alive timer
        /// </summary>
        /// <value>RTCP keep alive timer</value>
        [XmlElement("RTCPKeepAliveTimer")]
        public uint RTCPKEEPALIVETIMER { get; set; }

        /// <summary>
        /// Gets or sets flags
        /// </summary>
        [XmlElement("Flags")]
        public uint FLAGS { get; set; }
    }
}
