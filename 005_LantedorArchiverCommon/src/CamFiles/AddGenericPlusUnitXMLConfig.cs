namespace Lantedor.Archiver.Common.CamFiles
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// XML configuration for the AddGenericPlusUnitXMLConfig 
    /// </summary>
    [XmlRoot("AddGenericPlusUnitXMLConfig")]
    public class AddGenericPlusUnitXMLConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddGenericPlusUnitXMLConfig" /> class. 
        /// </summary>
        public AddGenericPlusUnitXMLConfig()
        {
            // Starts with an empty list so callers can add models without a null check.
            // XmlSerializer runs this constructor before reading, so when a document has no
            // ModelList element the list stays empty rather than null.
            Models = new List<Model>();
            // The default of 1 is kept when the SupportsAuthentication element is absent from the
            // document, because the serializer only overwrites values it finds.
            SUPPORTSAUTHENTICATION = 1;
            // A driver is treated as not discoverable unless the document sets Discoverable to
            // true explicitly.
            IsDiscoverable = false;
        }

        #region Property

        /// <summary>
        /// Gets or sets name of the driver          
        /// </summary>
        /// <value>name of the driver</value>
        [XmlElement("DriverName")]
        public string DRIVERNAME { get; set; }

        /// <summary>
        /// Gets or sets DriverID GUID
        /// </summary>
        /// <value>driver id guid</value>
        [XmlElement("DriverIdGuid")]
        public Guid DRIVERIDGUID { get; set; }

        /// <summary>
        /// Gets or sets DriverInfoID GUID
        /// </summary>
        /// <value>driver info guid</value>
        [XmlElement("DriverInfoGuid")]
        public Guid DRIVERINFOGUID { get; set; }

        /// <summary>
        /// Gets or sets driver description
        /// </summary>
        /// <value>driver description</value>
        [XmlElement("DriverDescription")]
        public string DRIVERDESCRIPTION { get; set; }

        /// <summary>
        /// Gets or sets collection of the unit models supported by the driver
        /// </summary>
        /// <value>collection of unit models</value>
        [XmlArrayItem("Model")]
        [XmlArray("ModelList")]
        public List<Model> Models { get; set; }

        /// <summary>
        /// Gets or sets device driver supports authentication for hotfixes and firmware updates and device discovery.
        /// </summary>
        /// <value>Default value is 1. For the camera to always show credentials are required, set to 2.</value>
        [XmlElement("SupportsAuthentication")]
        public int SUPPORTSAUTHENTICATION { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the driver is discoverable through the client UI.
        /// </summary>
        [XmlElement("Discoverable")]
        public bool IsDiscoverable { get; set; }

        #endregion

        #region Model

        /// <summary>
        /// class Model
        /// </summary>
        public class Model
        {
            #region Property

            /// <summary>
            /// Gets or sets Manufacturer label
            /// </summary>
            /// <value>Manufacturer label</value>
            [XmlAttribute("Manufacturer")]
            public string Manufacturer { get; set; }

            /// <summary>
            ///  Gets or sets Name label
            /// </summary>
            /// <value> Name label</value>
            [XmlAttribute("Name")]
            public string Name { get; set; }

            /// <summary>
            ///  Gets or sets Description label
            /// </summary>
            /// <value> Description label</value>
            [XmlAttribute("Description")]
            public string Description { get; set; }

            #endregion
        }
        #endregion
    }
}
