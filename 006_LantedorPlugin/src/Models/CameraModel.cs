/*
 * Holds one camera's identity and recording settings and round-trips them through a camera XML
 * element. ToXmlElement writes the server subtree and one child per setting. Parse(XElement) reads
 * those children back by name, with a default for each one that is missing. The XDocument
 * overloads, TryParse, Validate, Equals and Clone all go through that element parser, so a change
 * to the element names or read rules affects every one of them. Equality and GetIdString both key
 * a camera on its server plus DeviceId.
 */
using System;
using System.Xml.Linq;
using LantedorPlugin.Enums;

namespace LantedorPlugin.Models
{
    /// <summary>
    /// Camera Model
    /// </summary>
    public class CameraModel
    {
        /// <summary>
        /// XML element names
        /// </summary>
        #region CONST- XML element names
        public const string XML_ROOT = "camera";
        /// <summary>
        /// Element names shared by ToXmlElement and Parse; changing one leaves XML saved under the
        /// old name unreadable for that field, which then falls back to its default.
        /// </summary>
        public const string XML_SERVER = "server";
        public const string XML_NAME = "name";
        public const string XML_CAMERCHANNEL = "camerachannel";
        public const string XML_DEVICE_ID = "deviceid";
        public const string XML_LOGICAL_ID = "logicalid";
        public const string XML_PTZ_ID = "ptzid";
        public const string XML_GLOBAL_ID = "globalNumber";
        public const string XML_PRE_RECORD_TIME = "prerecordtime";
        public const string XML_POST_RECORD_TIME = "postrecordtime";
        public const string XML_ISPTZ = "isPtz";
        /// <summary>
        /// Written as true on every save; Parse does not read it back.
        /// </summary>
        public const string XML_STATEMONITORED = "StateMonitored";
        public const string XML_RECORD_EVENTID = "RecordEventId";

        #endregion

        /// <summary>
        /// Camera Model
        /// </summary>
        #region Camera Model

        public CameraModel()
            : this("Not Yet", 0, "Not Yet", "Not Yet", new ServerModel(), 0, false, false, "Not Yet", -1)
        {
        }

        /// <summary>
        /// Both record times start as fresh RecordTime objects tied to their element names,
        /// whatever the arguments are. The parameterless constructor passes placeholder text,
        /// logical id 0 and event id -1 through here.
        /// </summary>
        public CameraModel(string deviceId, int? logicalId, string name, string desc, ServerModel server, long globalNumber, bool isActive, bool isPtzEnabled, string ptzId, long recEventId)
        {
            DeviceId = deviceId;
            LogicalId = logicalId;
            GlobalNumber = globalNumber;
            Name = name;
            Desc = desc;
            IsActive = isActive;
            Server = server;
            IsPtzEnabled = isPtzEnabled;
            PtzId = ptzId;
            PreRecordTime = new RecordTime(XML_PRE_RECORD_TIME);
            PostRecordTime = new RecordTime(XML_POST_RECORD_TIME);
            RecordEventId = recEventId;
        }
        #endregion

        #region CameraModel - Properties
        /// <summary>
        /// Mode On which the camera is -- Installing/Installed/Monitoring/Recording
        /// </summary>
        public DisplayMode Mode { get; set; }

        /// <summary>
        /// Not part of the XML form, so Clone copies it by hand after reparsing.
        /// </summary>
        public bool IsInTrialMode { get; set; }

        /// <summary>
        /// Device Id --> "8589934595;P5"
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// Logical Id --> 192
        /// </summary>
        public int? LogicalId { get; set; }

        /// <summary>
        /// PTZ ID --> 8589934595
        /// </summary>
        public string PtzId { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Desc { get; set; }
        
        /// <summary>
        /// Global unique identifier from logical Id
        /// </summary>
        public long GlobalNumber { get; set; }

        /// <summary>
        /// Event ID for recorded events  
        /// </summary>
        public long RecordEventId { get; set; }

        /// <summary>
        /// Is camera active in NVR
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Is PTZ Camer
        /// </summary>
        public bool IsPtzEnabled { get; set; }

        /// <summary>
        /// Is properties change
        /// 
        /// </summary>
        public bool IsChanged { get; set; }

        /// <summary>
        /// Server
        /// </summary>
        public ServerModel Server { get; set; }

        /// <summary>
        /// Start time of the Replay Timeline
        /// </summary>
        public DateTime ReplayBeginTime { get; set; }

        /// <summary>
        /// End time of the Replay Timeline
        /// </summary>
        public DateTime ReplayEndTime { get; set; }

        /// <summary>
        /// Pre-Record Time
        /// </summary>
        public RecordTime PreRecordTime { get; set; }

        /// <summary>
        /// Post-Record Time
        /// </summary>
        public RecordTime PostRecordTime { get; set; }
        #endregion

        #region CameraModel - Methods
        /// <summary>
        /// Joins the server's id string and DeviceId with a pipe: a server part "srv" and device
        /// "8589934595;P5" give "srv|8589934595;P5". A null DeviceId leaves the part after the pipe
        /// empty.
        /// </summary>
        public string GetIdString()
        {
            return string.Format("{0}|{1}", this.Server.GetIdString(), this.DeviceId);
        }
       
        /// <summary>
        /// Convert CameraModel instance into Xml element
        /// 
        /// </summary>
        /// <returns></returns>
        public XElement ToXmlElement()
        {
            // Parse finds children by name, so this order does not matter for reading. A null
            // LogicalId or Name becomes an empty element, which reads back as null and as an empty
            // string respectively. The bool is written as "true" or "false", which
            // Convert.ToBoolean accepts.
            return new XElement(XML_ROOT,
                                     Server.ToXmlElement(),
                                     new XElement(XML_NAME, this.Name),
                                     new XElement(XML_DEVICE_ID, this.DeviceId),
                                     new XElement(XML_LOGICAL_ID, this.LogicalId),
                                     new XElement(XML_PTZ_ID, this.PtzId),
                                     new XElement(XML_GLOBAL_ID, this.GlobalNumber),
                                     new XElement(XML_PRE_RECORD_TIME, PreRecordTime),
                                     new XElement(XML_POST_RECORD_TIME, PostRecordTime),
                                     new XElement(XML_ISPTZ, IsPtzEnabled),
                                     new XElement(XML_RECORD_EVENTID, RecordEventId),
                                     new XElement(XML_STATEMONITORED, true));
        }

        /// <summary>
        /// CameraModel instance into Xml document
        /// 
        /// </summary>
        /// <returns></returns>
        public XDocument ToXmlDocument()
        {
            // The document root is the camera element, which is what Parse(XDocument) hands to the
            // element parser.
            return new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                ToXmlElement()
                );
        }

        /// <summary>
        /// Parse from xml element to instance of CameraModel
        /// 
        /// </summary>
        public static CameraModel Parse(XElement cameraXml)
        {
            Helpers.Guard.ArgumentIsNotNull(cameraXml, "cameraXml");
            // The object initializer runs after the parameterless constructor, so every listed
            // field replaces its placeholder, while IsActive, Mode and the replay times keep their
            // constructed values. Missing children give empty strings, a null logical id, global
            // number 0, no PTZ and event id -1. Malformed numbers or booleans throw from Convert,
            // which TryParse turns into false; a malformed logical id instead becomes null.
            return new CameraModel
            {
                Name = cameraXml.Element(XML_NAME) != null ? cameraXml.Element(XML_NAME).Value : string.Empty,
                DeviceId = cameraXml.Element(XML_DEVICE_ID) != null ? cameraXml.Element(XML_DEVICE_ID).Value : string.Empty,
                LogicalId = cameraXml.Element(XML_LOGICAL_ID) != null ? ToNullableInt32(cameraXml.Element(XML_LOGICAL_ID).Value) : null,
                PtzId = cameraXml.Element(XML_PTZ_ID) != null ? cameraXml.Element(XML_PTZ_ID).Value : string.Empty,
                GlobalNumber = cameraXml.Element(XML_GLOBAL_ID) != null ? Convert.ToInt64(cameraXml.Element(XML_GLOBAL_ID).Value) : 0,
                PreRecordTime = new RecordTime(cameraXml, XML_PRE_RECORD_TIME),
                PostRecordTime = new RecordTime(cameraXml, XML_POST_RECORD_TIME),
                IsPtzEnabled = cameraXml.Element(XML_ISPTZ) != null ? Convert.ToBoolean(cameraXml.Element(XML_ISPTZ).Value) : false,
                RecordEventId = cameraXml.Element(XML_RECORD_EVENTID) != null ? Convert.ToInt64(cameraXml.Element(XML_RECORD_EVENTID).Value) : -1,
                Server = ServerModel.Parse(cameraXml.Element(XML_SERVER)),
            };
        }

        /// <summary>
        /// Parse the Xml document to camera model
        /// 
        /// </summary>
        public static CameraModel Parse(XDocument cameraConfiguration)
        {
            // A null document yields null instead of throwing.
            CameraModel camera = null;

            if (cameraConfiguration != null)
            {
                camera = Parse(cameraConfiguration.Root);
            }

            return camera;
        }

        /// <summary>
        /// Returns true with a null model when the document is null, because Parse(XDocument)
        /// returns null without throwing; callers must check both.
        /// </summary>
        public static bool TryParse(XDocument xmlDeviceSpec, out CameraModel cameraModel)
        {
            cameraModel = null;
            var hasParsed = true;
            try
            {
                cameraModel = Parse(xmlDeviceSpec);
            }
            catch (Exception ex)
            {
                // Writes the message to trace output and hands the exception to
                // LantedorVideo.WriteToLog, then reports failure instead of rethrowing.
                System.Diagnostics.Trace.Write("An Exception was catch in CameraModel.TryParse: " + ex.Message);
                LantedorVideo.WriteToLog(ex);
                hasParsed = false;
            }
            return hasParsed;
        }

        /// <summary>
        /// errorMessage is always left empty. Parse(XElement) either throws or returns a new
        /// camera, so this returns true whenever parsing succeeds and lets parse exceptions escape.
        /// </summary>
        public static bool Validate(XElement cameraConfiguration, out string errorMessage)
        {
            errorMessage = string.Empty;
            bool hasValidate = false;
            var camera = Parse(cameraConfiguration);
            if (camera != null)
            {
                hasValidate = true;
            }
            return hasValidate;
        }

        /// <summary>
        /// Returns false when either document is null, including when both are; otherwise both are
        /// parsed and compared with the CameraModel overload.
        /// </summary>
        public static bool Equals(XDocument xmlDeviceConfig1, XDocument xmlDeviceConfig2)
        {
            var equals = false;
            if(xmlDeviceConfig1 != null && xmlDeviceConfig2 != null)
            {
                var camera1 = Parse(xmlDeviceConfig1);
                var camera2 = Parse(xmlDeviceConfig2);
                equals = Equals(camera1, camera2);
            }

            return equals;
        }

        /// <summary>
        /// Only DeviceId and the servers are compared, so two cameras that differ in name, PTZ
        /// settings or record times count as equal.
        /// </summary>
        public static bool Equals(CameraModel camera1, CameraModel camera2)
        {
            return camera1.DeviceId == camera2.DeviceId
                   && ServerModel.Equals(camera1.Server, camera2.Server);
        }

        /// <summary>
        /// Copies by writing to XML and parsing it back, so the clone holds newly parsed values
        /// rather than the same fields. Desc, Mode, IsActive, IsChanged and the replay times return
        /// to their constructed values.
        /// </summary>
        public CameraModel Clone()
        {
            var xml = ToXmlElement();
            var clone = Parse(xml);
            clone.IsInTrialMode = this.IsInTrialMode;

            return clone;
        }
        #endregion

        #region Utility-Functions
        /// <summary>
        /// Never throws: an empty or non-numeric string, such as the empty element written for a
        /// null LogicalId, gives null, and "192" gives 192.
        /// </summary>
        private static Int32? ToNullableInt32(string s)
        {
            var i = default(Int32);
            return Int32.TryParse(s, out i) ? (Int32?)i : (Int32?)null;
        }
        #endregion
    }
}
