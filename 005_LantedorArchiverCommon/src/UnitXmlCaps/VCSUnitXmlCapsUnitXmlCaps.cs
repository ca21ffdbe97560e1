/*
 * Holds a set of capability flags and four layout counts that XmlSerializer reads from and writes
 * to XML under the root element named on the class. Each flag is stored in an int property that
 * carries the XML element. A bool wrapper marked XmlIgnore exposes it, so the XML holds 0 or 1
 * rather than true or false. The constructor's values act as defaults: XmlSerializer calls the
 * parameterless constructor before reading, so any element missing from the input keeps the value
 * set there.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitXmlCaps
{

    /// <summary>
    /// The root name must match the XML exactly, and XML names are case-sensitive. If it is
    /// renamed, existing documents no longer deserialize into this class.
    /// </summary>
    [XmlRootAttribute("VCSUnitXmlCapsConfig")]
    public class VCSUnitXmlCapsUnitXmlCaps
    {
        public VCSUnitXmlCapsUnitXmlCaps()
        {
            // Fill in the predefined values for the :
            HaveMultiCodec = false;
            SupportStorage = false;
            SupportQuad = false;
            SupportQuad02 = false;
            SupportQuad03 = false;
            SupportQuad04 = false;
            // Each layout count starts at 1, not 0, so a document that omits these elements reads
            // back as 1.
            SupportedLayouts01 = 1;
            SupportedLayouts02 = 1;
            SupportedLayouts03 = 1;
            SupportedLayouts04 = 1;
        }

        #region serialized props

        /// <summary>
        /// XmlSerializer uses this public int setter. EditorBrowsable only hides it from
        /// IntelliSense, so code can still store values other than 0 or 1 here.
        /// </summary>
        [XmlElement("HaveMultiCodec"), EditorBrowsable(EditorBrowsableState.Never)]
        public int HaveMultiCodecSerializable { get; set; }

        [XmlIgnore]
        public bool HaveMultiCodec
        {
            get
            {
                // Any nonzero value, such as 2 or -1 from edited XML, reads as true. Writing
                // through the setter then normalises it to 1.
                return HaveMultiCodecSerializable != 0;
            }

            set
            {
                HaveMultiCodecSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("SupportStorage"), EditorBrowsable(EditorBrowsableState.Never)]
        public int SupportStorageSerializable { get; set; }

        [XmlIgnore]
        public bool SupportStorage
        {
            get
            {
                return SupportStorageSerializable != 0;
            }

            set
            {
                SupportStorageSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("SupportQuad"), EditorBrowsable(EditorBrowsableState.Never)]
        public int SupportQuadSerializable { get; set; }

        [XmlIgnore]
        public bool SupportQuad
        {
            get
            {
                return SupportQuadSerializable != 0;
            }

            set
            {
                SupportQuadSerializable = value ? 1 : 0;
            }
        }

        [XmlElement("SupportQuad02"), EditorBrowsable(EditorBrowsableState.Never)]
        public int SupportQuad02Serializable { get; set; }

        [XmlIgnore]
        public bool SupportQuad02
        {
            get
            {
                return SupportQuad02Serializable != 0;
            }

            set
            {
                SupportQuad02Serializable = value ? 1 : 0;
            }
        }

        [XmlElement("SupportQuad03"), EditorBrowsable(EditorBrowsableState.Never)]
        public int SupportQuad03Serializable { get; set; }

        [XmlIgnore]
        public bool SupportQuad03
        {
            get
            {
                return SupportQuad03Serializable != 0;
            }

            set
            {
                SupportQuad03Serializable = value ? 1 : 0;
            }
        }

        [XmlElement("SupportQuad04"), EditorBrowsable(EditorBrowsableState.Never)]
        public int SupportQuad04Serializable { get; set; }

        [XmlIgnore]
        public bool SupportQuad04
        {
            get
            {
                return SupportQuad04Serializable != 0;
            }

            set
            {
                SupportQuad04Serializable = value ? 1 : 0;
            }
        }

        [XmlElement("SupportedLayouts01")]
        public int SupportedLayouts01 { get; set; }

        [XmlElement("SupportedLayouts02")]
        public int SupportedLayouts02 { get; set; }

        [XmlElement("SupportedLayouts03")]
        public int SupportedLayouts03 { get; set; }

        [XmlElement("SupportedLayouts04")]
        public int SupportedLayouts04 { get; set; }

        #endregion
    }
}
