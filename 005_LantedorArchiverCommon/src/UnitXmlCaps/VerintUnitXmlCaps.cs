using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitXmlCaps
{
    /// <summary>
    /// The schema needed by Omnicast to interact with the RTSP extension, representing the capabilities.
    /// </summary>
    [XmlRoot("VSIPUnitXmlCaps")]
    public class VerintUnitXmlCaps
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerintUnitXmlCaps"/> class.
        /// </summary>
        public VerintUnitXmlCaps()
        {
            OtherSpecificUnitSupp = false;
        }

        /// <summary>
        /// Written as an integer. The bool property below is the one code should use.
        /// </summary>
        [XmlElement("OtherSpecificUnitSupp"), EditorBrowsable(EditorBrowsableState.Never)]
        public int OtherSpecificUnitSuppSerializable
        {
            get; set;
        }

        [XmlIgnore]
        public bool OtherSpecificUnitSupp
        {
            // Any nonzero integer counts as supported.
            get { return OtherSpecificUnitSuppSerializable != 0; }
            set { OtherSpecificUnitSuppSerializable = value ? 1 : 0; }
        }
    }
}
