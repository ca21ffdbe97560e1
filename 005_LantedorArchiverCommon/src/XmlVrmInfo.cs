/*
 * An XML business object holding a track id and a URL as attributes of XmlVrmInfo. A typed
 * Deserialize forwards to the base class's Deserialize and casts the result.
 */
using System;
using System.Xml.Serialization;
using Lantedor.Sentinel.Common.XmlBusinessObjects;

namespace Lantedor.Archiver.Common
{
    [Serializable, XmlRoot("XmlVrmInfo")]
    public class XmlVrmInfo : XmlBusinessObjectBase
    {
        #region Xml Serializable Properties

        [XmlAttribute("TrackId")]
        public int TrackId { get; set; }

        [XmlAttribute("Url")]
        public string Url { get; set; }

        #endregion Xml Serializable Properties

        public XmlVrmInfo()
        {
            Url = string.Empty;
            TrackId = 0;
        }
        
        public static XmlVrmInfo Deserialize(string xml)
        {
            // Uses as, so a result of another type comes back as null instead of throwing.
            return Deserialize(xml, typeof(XmlVrmInfo), true) as XmlVrmInfo;
        }
    }
}
