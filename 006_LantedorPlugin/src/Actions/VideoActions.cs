/*
 * Converts video action settings to and from small XML documents whose root holds an actiontype
 * element. VideoActionBase.CreateFromXML reads that number, matches it to a VideoAction member and
 * hands the same document to DisplayVideoClipAction or GotoPresetAction. Each of those reads its
 * own child elements and returns null when a required one is missing or unusable. ToXml on each
 * subclass writes the same element names back under an action root. The string overloads parse the
 * text first and return null for null or empty input.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using LantedorPlugin.Enums;

namespace LantedorPlugin.Actions
{
    /// <summary>
    /// Root of the action types; subclasses supply ToXml and hide CreateFromXML with versions that
    /// return their own type.
    /// </summary>
    public abstract class VideoActionBase
    {
        public const string XML_ActionType = "actiontype";
        public const string XML_Action = "action";
        public abstract XDocument ToXml();

        /// <summary>
        /// Both Validate overloads accept any input: the message is set to empty and true is
        /// returned without reading the configuration.
        /// </summary>
        public static bool Validate(string actionConfig, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        public static bool Validate(XDocument actionConfig, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Dispatches on the parsed action type. Only DisplayVideoClip and GotoPreset produce an
        /// object. DisplayLiveVideo, Unknown and any other value return null, as does a subclass
        /// parser that rejects the document.
        /// </summary>
        public static VideoActionBase CreateFromXML(XDocument actionConfig)
        {
            VideoActionBase action = null;
            VideoAction actionType = ParseActionType(actionConfig);

            switch (actionType)
            {
                case VideoAction.DisplayVideoClip://display video clip
                    action = DisplayVideoClipAction.CreateFromXML(actionConfig);
                    break;
                case VideoAction.GotoPreset://goto preset
                    action = GotoPresetAction.CreateFromXML(actionConfig);
                    break;
                case VideoAction.DisplayLiveVideo://display live video
                    //not supported.
                    break;

                case VideoAction.Unknown:
                default:
                    //not supported.
                    break;
            }

            return action;
        }

        /// <summary>
        /// XDocument.Parse throws on malformed XML; the exception is not caught here, so it reaches
        /// the caller.
        /// </summary>
        public static VideoActionBase CreateFromXML(string actionConfig)
        {
            VideoActionBase action = null;

            if (!string.IsNullOrEmpty(actionConfig))
            {
                action = CreateFromXML(XDocument.Parse(actionConfig));
            }

            return action;
        }

        /// <summary>
        /// Reads the root's actiontype child as an integer and returns the first VideoAction member
        /// whose value, cast to Int16, equals it. A null document, a missing root or element,
        /// non-numeric text, or a number matching no member all yield Unknown.
        /// </summary>
        private static VideoAction ParseActionType(XDocument actionConfig)
        {
            VideoAction actionType = VideoAction.Unknown;

            if (actionConfig != null)
            {
                XElement root = actionConfig.Root;
                if (root == null) return actionType;

                XElement xActionType = root.Element(XML_ActionType);
                if (xActionType != null)
                {
                    int intActionType = -1;
                    if (int.TryParse(xActionType.Value, out intActionType))
                    {
                        // Scanning the defined members means a number with no member leaves
                        // Unknown in place instead of producing an undefined enum value.
                        foreach (VideoAction action in Enum.GetValues(typeof(VideoAction)))
                        {
                            if (intActionType == (Int16)action)
                            {
                                actionType = action;
                                break;
                            }
                        }
                    }
                }
            }

            return actionType;
        }
    }

    /// <summary>
    /// Specify action parameters.
    /// 
    /// Parameters: -RetrievalTime(required), -PreEvent(Optional), -PostEvent(Optional). 
    /// 
    /// Not support: -duration
    /// </summary>
    public class DisplayVideoClipAction : VideoActionBase
    {
        private const string XML_RETRIEVAL_TIME = "retrievaltime";
        /// <summary>
        /// Default for both PreEvent and PostEvent, used by the shorter constructors and when the
        /// XML omits those elements.
        /// </summary>
        private const int ClipDefaultIntervalTime = 30;
        public DisplayVideoClipAction(): this(DateTime.Now, ClipDefaultIntervalTime, ClipDefaultIntervalTime)
        {
        }

        public DisplayVideoClipAction(DateTime retrievalTime)
            : this(retrievalTime, ClipDefaultIntervalTime, ClipDefaultIntervalTime)
        {
        }

        public DisplayVideoClipAction(DateTime retrievalTime, int preevent, int postevent)
        {
            this.RetrievalTime = retrievalTime;
            this.PreEvent = preevent;
            this.PostEvent = postevent;
        }
        
        private DateTime _RetrievalTime;
        /// <summary>
        /// The setter stores the value after ToUniversalTime, so a Local or Unspecified time is
        /// shifted from local time to UTC, and a value already of Utc kind is kept as is. Reads
        /// return the stored value, which is always of Utc kind.
        /// </summary>
        public DateTime RetrievalTime
        {
            get { return _RetrievalTime; }
            set { _RetrievalTime = value.ToUniversalTime(); }
        }

        public int PreEvent
        {
            get;
            set;
        }

        public int PostEvent
        {
            get;
            set;
        }

        public override XDocument ToXml()
        {
            XElement[] videoDetail = null;

            // Both elements are written together when either value is zero or more. If both are
            // negative, videoDetail stays null, XElement skips null content, and only actiontype
            // and retrievaltime are written.
            if (this.PreEvent >= 0 || this.PostEvent >= 0)
            {
                videoDetail = new XElement[] { new XElement("preevent", this.PreEvent),
                                               new XElement("postevent", this.PostEvent) };
            }

            // XElement writes the DateTime in XML round-trip form; because RetrievalTime is of Utc
            // kind, the text ends in Z, which CreateFromXML reads back as UTC.
            return new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                                  new XElement(XML_Action,
                                      new XElement(XML_ActionType, (short)VideoAction.DisplayVideoClip),
                                      new XElement(XML_RETRIEVAL_TIME, this.RetrievalTime),
                                      videoDetail));
        }

        public static DisplayVideoClipAction CreateFromXML(string actionConfig)
        {
            DisplayVideoClipAction action = null;

            if (!string.IsNullOrEmpty(actionConfig))
            {
                action = CreateFromXML(XDocument.Parse(actionConfig));
            }

            return action;
        }

        /// <summary>
        /// The new modifier hides the base CreateFromXML with one returning this type. Neither the
        /// root's name nor its actiontype is checked here; only retrievaltime, preevent and
        /// postevent are read.
        /// </summary>
        public static new DisplayVideoClipAction CreateFromXML(XDocument actionConfig)
        {
            DisplayVideoClipAction action = null;

            if (actionConfig != null)
            {
                XElement root = actionConfig.Root;
                if (root != null)
                {
                    DateTime retrievalTime;
                    int preEvent = ClipDefaultIntervalTime;
                    int postEvent = ClipDefaultIntervalTime;
                    
                    XElement xRetrievalTime = root.Element(XML_RETRIEVAL_TIME);
                    XElement xPreEvent = root.Element("preevent");
                    XElement xPostEvent = root.Element("postevent");
                    
                    if (xPreEvent != null)
                    {
                        // When the text is not an integer, TryParse writes 0, so a malformed
                        // preevent or postevent gives 0 rather than the default of 30; only a
                        // missing element keeps 30.
                        int.TryParse(xPreEvent.Value, out preEvent);
                    }

                    if (xPostEvent != null)
                    {
                        int.TryParse(xPostEvent.Value, out postEvent);
                    }
                    
                    // retrievaltime is required: when it is missing or fails to parse, null is
                    // returned even if the other elements are present.
                    if (xRetrievalTime != null)
                    {
                        string dateTimeString = xRetrievalTime.Value;
                        // AssumeUniversal reads a time without a zone as UTC and returns it
                        // converted to local time; the RetrievalTime setter then converts it back
                        // to UTC.
                        if(DateTime.TryParse(dateTimeString, null, System.Globalization.DateTimeStyles.AssumeUniversal, out retrievalTime))
                        {//we always assume a TIME value coming from the configuration panel in UNIVERSAL FORMAT!
                            action = new DisplayVideoClipAction(retrievalTime, preEvent, postEvent);
                        }
                    }
                }
            }

            return action;
        }
    }

    public class GotoPresetAction : VideoActionBase
    {
        private const string XML_PresetId = "presetid";

        /// <summary>
        /// Stays -1 unless set. CreateFromXML never builds an instance with a negative id, but
        /// direct assignment and GeneratePresetActionXml accept any value.
        /// </summary>
        public int PresetId = -1;

        /// <summary>
        /// Private, so instances come only from CreateFromXML or GeneratePresetActionXml.
        /// </summary>
        private GotoPresetAction(int presetId)
        {
            this.PresetId = presetId;
        }

        public override XDocument ToXml()
        {
            return new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                                      new XElement(XML_Action,
                                          new XElement(XML_ActionType, (short)VideoAction.GotoPreset),
                                          new XElement(XML_PresetId, this.PresetId)));
        }

        public static GotoPresetAction CreateFromXML(string actionConfig)
        {
            GotoPresetAction action = null;

            if (!string.IsNullOrEmpty(actionConfig))
            {
                action = CreateFromXML(XDocument.Parse(actionConfig));
            }

            return action;
        }

        public static new GotoPresetAction CreateFromXML(XDocument actionConfig)
        {
            GotoPresetAction action = null;

            if (actionConfig != null)
            {
                XElement root = actionConfig.Root;
                if (root != null)
                {
                    XElement xPresetId = root.Element(XML_PresetId);
                    if (xPresetId != null)
                    {
                        string presetIdValue = xPresetId.Value;
                        int presetId = -1;
                        // Non-numeric or empty text makes TryParse write 0, which passes the check
                        // below and yields preset 0; a negative number such as -5 gives null.
                        int.TryParse(presetIdValue, out presetId);
                        if (presetId > -1)
                        {
                            action = new GotoPresetAction(presetId);
                        }
                    }
                }
            }

            return action;
        }

        /// <summary>
        /// Builds the XML for a preset id without CreateFromXML's range check, so any integer,
        /// including a negative one, is written as given.
        /// </summary>
        public static XDocument GeneratePresetActionXml(int presetId)
        {
            return new GotoPresetAction(presetId).ToXml();
        }
    }
}
