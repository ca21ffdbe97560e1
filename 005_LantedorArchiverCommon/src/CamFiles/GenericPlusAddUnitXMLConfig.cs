using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.CamFiles
{
    /// <summary>
    /// Xml configuration for the GenericPlus driver to be used by the driver studio
    /// </summary>
    [XmlRoot("GenericPlusAddUnitXMLConfig")]
    public class GenericPlusAddUnitXMLConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericPlusAddUnitXMLConfig" /> class.
        /// </summary>
        public GenericPlusAddUnitXMLConfig()
        {
            // These defaults hold for any element the document leaves out. The empty GUID is
            // written out as braces around all zeros.
            DriverGuid = Guid.Empty;
            DriverName = string.Empty;
            ModelName = string.Empty;
            // The strings start empty rather than null, so they are serialized as empty elements
            // instead of being omitted. Manufacturer is not initialized and stays null until it is
            // set.
            ServiceUri = string.Empty;
            DynamicEncodersActivated = 2;
            CodecMode = string.Empty;
            ControlPort = 1024;
            License = 22;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the unique driver identifier
        /// </summary>
        /// <value>The driver GUID</value>
        [XmlIgnore]
        public Guid DriverGuid { get; set; }

        /// <summary>
        /// Gets or sets the serialized value of the device guid
        /// </summary>
        /// <remarks>
        /// This property is used by the serialization mechanism.
        /// </remarks>
        /// <value>serialized value of driver guid</value>
        [XmlElement("DriverGuid")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DriverGuidSerialize
        {
            // The "B" format writes the GUID in braces, for example
            // {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
            get
            {
                return this.DriverGuid.ToString("B");
            }

            // The Guid constructor throws when the element text is empty or is not a valid GUID,
            // so a malformed DriverGuid element makes deserialization fail.
            set
            {
                this.DriverGuid = new Guid(value);
            }
        }

        /// <summary>
        /// Gets or sets the driver's name
        /// </summary>
        /// <value>driver's name</value>
        [XmlElement("DriverName")]
        public string DriverName { get; set; }

        /// <summary>
        /// Gets or sets the unit's model
        /// </summary>
        /// <value>unit's model</value>
        [XmlElement("ModelName")]
        public string ModelName { get; set; }

        /// <summary>
        /// Gets or sets the unit's manufacturer
        /// </summary>
        /// <value>unit's manufacturer</value>
        [XmlElement("Manufacturer")]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the unit's unique portable GUID
        /// </summary>
        /// <value>The unit's GUID</value>
        [XmlIgnore]
        public Guid UnitGuid { get; set; }

        /// <summary>
        /// Gets or sets the serialized value of the device guid
        /// </summary>
        /// <remarks>
        /// This property is used by the serialization mechanism.
        /// </remarks>
        /// <value>serialized value of unit guid</value>
        [XmlElement("UnitGuid")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string UnitGuidSerialize
        {
            // UnitGuid is never set in the constructor, so it serializes as the empty GUID in
            // brace format until a value is assigned.
            get
            {
                return this.UnitGuid.ToString("B");
            }

            // This throws on empty or malformed text, just as DriverGuidSerialize does.
            set
            {
                this.UnitGuid = new Guid(value);
            }
        }

        /// <summary>
        /// Gets or sets the unit's service uri
        /// </summary>
        /// <value>unit's service uri</value>
        [XmlElement("ServiceUri")]
        public string ServiceUri { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether the dynamic encoders is enabled for this unit
        /// </summary>
        /// <value> a value indicating whether the dynamic encoders is supported or not</value>
        [XmlElement("DynamicEncodersActivated")]
        public int DynamicEncodersActivated { get; set; }

        /// <summary>
        /// Gets or sets the codec mode
        /// </summary>
        /// <value> the codec mode </value>
        [XmlElement("CodecMode")]
        public string CodecMode { get; set; }

        /// <summary>
        /// Gets or sets the IP Port Control
        /// </summary>
        /// <value> the IP port</value>
        [XmlElement("ControlPort")]
        public int ControlPort { get; set; }

        /// <summary>
        /// Gets or sets the license requirements for Device Studio devices
        /// </summary>
        [XmlElement("License")]
        public uint License { get; set; }

        /// <summary>
        /// Gets or sets a collection of XML elements declaring on a per DLL and per Driver basis 
        /// the version of Device Studio/Device Studio Client for which this driver is compatible. 
        /// </summary>
        /// <remarks>
        /// This property is interpreted by the corresponding GenericPlus driver installed.
        /// </remarks>
        [XmlAnyElement]
        public XmlElement[] Compatibility { get; set; }

        #endregion
    }
}
