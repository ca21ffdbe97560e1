/*
 * Holds one capability flag under the root IQeyeUnitXmlCaps: the int element vcams is what
 * XmlSerializer reads and writes, while VcamsSupported is the bool view, true for any nonzero
 * value and written back as 1 or 0.
 */
namespace Lantedor.Archiver.Common.UnitXmlCaps
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    [XmlRoot("IQeyeUnitXmlCaps")]
    public class IQeyeUnitXmlCapsUnitXmlCaps
    {
        public IQeyeUnitXmlCapsUnitXmlCaps()
        {
            this.VcamsSupported = false;
        }

        [XmlElement("vcams"), EditorBrowsable(EditorBrowsableState.Never)]
        public int VcamsSupportedSerializable { get; set; }

        [XmlIgnore]
        public bool VcamsSupported
        {
            get
            {
                return (this.VcamsSupportedSerializable != 0);
            }
            set
            {
                this.VcamsSupportedSerializable = value ? 1 : 0;
            }
        }
    }
}
