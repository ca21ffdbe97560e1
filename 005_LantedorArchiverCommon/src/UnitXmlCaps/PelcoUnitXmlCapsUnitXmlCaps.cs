/*
 * Holds a single path string under the root PelcoUnitXmlCaps, starting empty instead of null so it
 * serializes unless later set to null.
 */
namespace Lantedor.Archiver.Common.UnitXmlCaps
{
    using System.Xml.Serialization;

    [XmlRoot("PelcoUnitXmlCaps")]
    public class PelcoUnitXmlCapsUnitXmlCaps
    {
        public PelcoUnitXmlCapsUnitXmlCaps()
        {
            this.XmlFileLocation = string.Empty;
        }

        [XmlElement("XmlFileLocation")]
        public string XmlFileLocation { get; set; }
    }
}
