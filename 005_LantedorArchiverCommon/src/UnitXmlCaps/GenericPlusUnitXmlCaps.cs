/*
 * Describes a unit's capabilities as XML under the root GenericPlusUnitXmlCaps. XmlSerializer runs
 * the constructor first, so any element missing from the XML keeps the default set there.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.UnitXmlCaps
{
    [XmlRoot("GenericPlusUnitXmlCaps")]
    public class GenericPlusUnitXmlCaps
    {
        [XmlElement("ServiceUriSupported")]
        public Boolean ServiceUriSupported
        {
            get; set;
        }

        [XmlElement("DynamicEncodersSupported")]
        public Boolean DynamicEncodersSupported
        {
            get; set;
        }

        [XmlElement("MaxDynamicEncoders")]
        public int MaxDynamicEncoders
        {
            get; set;
        }

        [XmlElement("CodecModesSupported")]
        public String CodecModesSupported
        {
            get; set;
        }

        [XmlElement("ControlPortSupported")]
        public Boolean ControlPortSupported
        {
            get; set;
        }

        [XmlElement("LicenseRequired")]
        public Boolean LicenseRequired
        {
            get; set;
        }

        /// <summary>
        /// XmlAnyElement gathers every child element not bound to a property above, so unknown
        /// elements are kept and written back instead of dropped.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Compatibility
        {
            get; set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericPlusUnitXmlCaps"/> class.
        /// </summary>
        public GenericPlusUnitXmlCaps()
        {
            ServiceUriSupported = false;
            DynamicEncodersSupported = false;
            // MaxDynamicEncoders defaults to 2, while every flag defaults to false and
            // CodecModesSupported to an empty string.
            MaxDynamicEncoders = 2;
            CodecModesSupported = "";
            ControlPortSupported = false;
            LicenseRequired = false;
        }

    }
}
