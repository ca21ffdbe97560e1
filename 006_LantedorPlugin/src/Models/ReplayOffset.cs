/*
 * Reads the replay time offsets offered for a camera from an XML list in the plugin's resources,
 * pairing each offset's seconds with its display label and the camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using LantedorPlugin.Properties;

namespace LantedorPlugin.Models
{
    public class ReplayOffset
    {
        private const string XML_Root = "replayoffsets";
        private const string XML_Offset = "offset";
        private const string XML_Seconds = "seconds";

        public ReplayOffset(int offset, string label, CameraModel camera)
        {
            Offset = offset;
            Label = label;
            Camera = camera;
        }

        /// <summary>
        /// Keeps the defaults 0 and "Now" unless the element is named offset; a missing or
        /// non-numeric seconds attribute gives 0, since int.TryParse yields 0 on failure. Example:
        /// seconds="60" with text "1 min" gives Offset 60 and Label "1 min".
        /// </summary>
        public ReplayOffset(XElement offsetElement, CameraModel camera)
            : this(0, "Now", camera)
        {
            if (offsetElement != null && offsetElement.Name == XML_Offset)
            {
                var secondsAttribute = offsetElement.Attribute(XML_Seconds);
                int seconds = 0;
                if (secondsAttribute != null)
                {
                    int.TryParse(secondsAttribute.Value, out seconds);
                }
                Label = offsetElement.Value;
                Offset = seconds;
            }
        }

        public int Offset { get; private set; }

        public string Label { get; private set; }

        //---camera on the lantedor server
        public CameraModel Camera { get; private set; }

        /// <summary>
        /// Parses the resource on each call; a root other than replayoffsets yields an empty list,
        /// otherwise entries keep document order and all share the one camera passed in.
        /// </summary>
        public static List<ReplayOffset> Enumerate(CameraModel camera)
        {
            var doc = XDocument.Parse(Resources.ReplayOffsets);
            var result = new List<ReplayOffset>();
            if (doc.Root != null && doc.Root.Name == XML_Root)
            {
                result.AddRange(doc.Root.Elements(XML_Offset).Select(item => new ReplayOffset(item, camera)));
            }
            return result;
        }
    }
}
