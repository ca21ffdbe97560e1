/*
 * Carries a closed file's number, source number and path as a compact XML element.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Linq;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// On serialization the fields are attributes F, P and S, and Deserialize reads them back
    /// from those attributes.
    /// </summary>
    public class XmlFileClosedEvent
    {
        [XmlAttribute("F")]
        public int FileNo { get; set; }

        [XmlAttribute("P")]
        public string Path { get; set; }

        [XmlAttribute("S")]
        public int SourceNo {get; set;}

        public XmlFileClosedEvent()
        {
            FileNo = -1;
            SourceNo = -1;
            Path = string.Empty;
        }

        /// <summary>
        /// Reads the attributes from the root element without checking its name; for example &lt;E
        /// F="3" S="1" P="a.dat"/&gt; gives FileNo 3 and SourceNo 1. A missing attribute makes
        /// Attribute return null, so reading Value throws NullReferenceException, and a non-numeric
        /// F or S makes Int32.Parse throw FormatException.
        /// </summary>
        public static XmlFileClosedEvent Deserialize(string xml)
        {
            var node = XElement.Parse(xml);
            
            var fileNoElt = node.Attribute("F");
            var sourceNoElt = node.Attribute("S");
            var pathElt = node.Attribute("P");
            
            int fileNo = Int32.Parse(fileNoElt.Value);
            int sourceNo = Int32.Parse(sourceNoElt.Value);
            string path = pathElt.Value;

            return new XmlFileClosedEvent { FileNo = fileNo, SourceNo = sourceNo, Path = path };
        }
    }
}
