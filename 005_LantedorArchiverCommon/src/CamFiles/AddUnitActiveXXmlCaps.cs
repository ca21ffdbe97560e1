namespace Lantedor.Archiver.Common.CamFiles
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents an xml configuration file of the add unit by url dialog
    /// </summary>
    [XmlRoot("AddUnitActiveXXmlCaps")]
    public class AddUnitActiveXXmlCaps
    {
        #region Constructor
        #endregion

        #region Property

        /// <summary>
        /// Gets the serialized value of the IP address supported capability
        /// </summary>
        /// <remarks>
        /// This property is used by the serialization mechanism because of 
        /// read-only flag in the configuration file.
        /// </remarks>
        /// <value>serialized value of ip address</value>
        [XmlElement("IPAddress")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int IP_ADDRESS_SUPPORTEDSerializable { get; set; }

        /// <summary>
        /// Gets or sets the IP address capability value
        /// </summary>
        /// <value>ip address supported</value>
        [XmlIgnore]
        public bool IP_ADDRESS_SUPPORTED
        {
            // Any nonzero integer in the IPAddress element means the capability is supported. A
            // missing element leaves the default of 0, which reads as false.
            get
            {
                return IP_ADDRESS_SUPPORTEDSerializable != 0;
            }

            // This stores 1 or 0 so the element keeps the integer form that the configuration file
            // uses.
            set
            {
                this.IP_ADDRESS_SUPPORTEDSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets the serialized value of the IP address range supported capability
        /// </summary>
        /// <remarks>
        /// This property is used by the serialization mechanism because of 
        /// read-only flag in the configuration file.
        /// </remarks>
        /// <value>serialized value of ip address range</value>
        [XmlElement("IPRange")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int IP_RANGE_SUPPORTEDSerializable { get; set; }

        /// <summary>
        /// Gets or sets the IP range supported capability value
        /// </summary>
        /// <value>ip address range supported</value>
        [XmlIgnore]
        public bool IP_RANGE_SUPPORTED
        {
            // Any nonzero integer in IPRange reads as true. A missing element reads as false.
            get
            {
                return IP_RANGE_SUPPORTEDSerializable != 0;
            }

            // The value is written back as 1 or 0.
            set
            {
                this.IP_RANGE_SUPPORTEDSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets the serialized value of the command port supported capability
        /// </summary>
        /// <remarks>
        /// This property is used by the serialization mechanism because of 
        /// read-only flag in the configuration file.
        /// </remarks>
        /// <value>serialized value of command port</value>
        /// <remarks>
        /// Not supported anymore.
        /// </remarks>
        /// <remarks>
        /// This property is used by the serialization mechanism.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("CmdPort")]
        public int COMMAND_PORT_SUPPORTEDSerializable { get; set; }

        /// <summary>
        /// Gets or sets the command port support capability value
        /// </summary>
        /// <value>command port supported</value>
        [XmlIgnore]
        public bool COMMAND_PORT_SUPPORTED
        {
            // Any nonzero integer in CmdPort reads as true. A missing element reads as false.
            get
            {
                return COMMAND_PORT_SUPPORTEDSerializable != 0;
            }

            // The value is written back as 1 or 0.
            set
            {
                this.COMMAND_PORT_SUPPORTEDSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets the serialized value of the command port range supported capability
        /// </summary>
        /// <remarks>
        /// This property is used by the serialization mechanism because of 
        /// read-only flag in the configuration file.
        /// </remarks>
        /// <value>serialized value of command port range</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("CmdPortRange")]
        public int COMMAND_PORT_RANGE_SUPPORTEDSerializable { get; set; }

        /// <summary>
        /// Gets or sets the command port range supported capability value
        /// </summary>
        /// <value>command port range supported</value>
        [XmlIgnore]
        public bool COMMAND_PORT_RANGE_SUPPORTED
        {
            // Any nonzero integer in CmdPortRange reads as true. A missing element reads as false.
            get
            {
                return COMMAND_PORT_RANGE_SUPPORTEDSerializable != 0;
            }

            // The value is written back as 1 or 0.
            set
            {
                this.COMMAND_PORT_RANGE_SUPPORTEDSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Must not be grayed out for active-X support, must be grayed out for pure
        /// static image ANE support
        /// </summary>
        /// <remarks>
        /// Not supported anymore
        /// </remarks>
        /// <remarks>
        /// This property is used by the serialization mechanism.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("DiscPort")]
        public int DISCOVERY_PORT_SUPPORTEDSerializable { get; set; }

        /// <summary>
        /// Gets or sets the discovery port supported capability value.
        /// </summary>
        /// <value>discovery port supported</value>
        [XmlIgnore]
        public bool DISCOVERY_PORT_SUPPORTED
        {
            // Any nonzero integer in DiscPort reads as true. A missing element reads as false.
            get
            {
                return DISCOVERY_PORT_SUPPORTEDSerializable != 0;
            }

            // The value is written back as 1 or 0.
            set
            {
                this.DISCOVERY_PORT_SUPPORTEDSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets the serialized value of the SSL supported capability
        /// </summary>
        /// <remarks>
        /// This property is used by the serialization mechanism because of 
        /// read-only flag in the configuration file.
        /// </remarks>
        /// <value>serialized value of ssl support</value>
        [XmlElement("SSL")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int SSL_SUPPORTEDSerializable { get; set; }

        /// <summary>
        /// Gets or sets the SSL supported capability value
        /// </summary>
        /// <value>ssl supported</value>
        [XmlIgnore]
        public bool SSL_SUPPORTED
        {
            // Any nonzero integer in SSL reads as true. A missing element reads as false.
            get
            {
                return SSL_SUPPORTEDSerializable != 0;
            }

            // The value is written back as 1 or 0.
            set
            {
                this.SSL_SUPPORTEDSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets the serialized value of the use default credentials supported capability.
        /// <remarks>
        /// This property is used by the serialization mechanism because of 
        /// read-only flag in the configuration file.
        /// </remarks>
        /// </summary>
        /// <value>serialized value of default credentials support</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("DefCredentials")]
        public int CREDENTIALS_DEFAULT_SUPPORTEDSerializable { get; set; }

        /// <summary>
        /// Gets or sets the use default credentials capability value
        /// </summary>
        /// <value>use default credentials supported</value>
        [XmlIgnore]
        public bool CREDENTIALS_DEFAULT_SUPPORTED
        {
            // Any nonzero integer in DefCredentials reads as true. A missing element reads as
            // false.
            get
            {
                return CREDENTIALS_DEFAULT_SUPPORTEDSerializable != 0;
            }

            // The value is written back as 1 or 0.
            set
            {
                this.CREDENTIALS_DEFAULT_SUPPORTEDSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets the serialized value of the username supported capability
        /// </summary>
        /// <remarks>
        /// This property is used by the serialization mechanism because of 
        /// read-only flag in the configuration file.
        /// </remarks>
        /// <value>serialized value of username support</value>
        [XmlElement("Username")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int CREDENTIALS_USERNAME_SUPPORTEDSerializable { get; set; }

        /// <summary>
        /// Gets or sets the username supported capability value
        /// </summary>
        /// <value>username supported</value>
        [XmlIgnore]
        public bool CREDENTIALS_USERNAME_SUPPORTED
        {
            // Any nonzero integer in Username reads as true. A missing element reads as false.
            get
            {
                return CREDENTIALS_USERNAME_SUPPORTEDSerializable != 0;
            }

            // The value is written back as 1 or 0.
            set
            {
                this.CREDENTIALS_USERNAME_SUPPORTEDSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets the serialized value of the password supported capability
        /// </summary>
        /// <remarks>
        /// This property is used by the serialization mechanism because of 
        /// read-only flag in the configuration file.
        /// </remarks>
        /// <value>serialized value of password support</value>
        [XmlElement("Password")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int CREDENTIALS_PASSWORD_SUPPORTEDSerializable { get; set; }

        /// <summary>
        /// Gets or sets the password supported capability value
        /// </summary>
        /// <value>password supported</value>
        [XmlIgnore]
        public bool CREDENTIALS_PASSWORD_SUPPORTED
        {
            // Any nonzero integer in Password reads as true. A missing element reads as false.
            get
            {
                return CREDENTIALS_PASSWORD_SUPPORTEDSerializable != 0;
            }

            // The value is written back as 1 or 0.
            set
            {
                this.CREDENTIALS_PASSWORD_SUPPORTEDSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets resource ID of the command port name string
        /// </summary>
        /// <value>resource id of the command port</value>
        [XmlElement("CmdPortStrId")]
        public uint COMMAND_PORT_NAME_RESOURCEID { get; set; }

        /// <summary>
        /// Gets or sets default value of the command port
        /// </summary>
        /// <value>default command port</value>
        [XmlElement("CmdPortDef")]
        public uint COMMAND_PORT_DEFAULT_VALUE { get; set; }

        /// <summary>
        /// Gets or sets resource ID of the discovery port name string
        /// </summary>
        /// <value>resource id of the discovery port</value>
        [XmlElement("DiscPortStrId")]
        public uint DISCOVERY_PORT_NAME_RESOURCEID { get; set; }

        /// <summary>
        /// Gets or sets default value of the discovery port
        /// </summary>
        /// <value>default discovery port</value>
        [XmlElement("DiscPortDef")]
        public uint DISCOVERY_PORT_DEFAULT_VALUE { get; set; }

        /// <summary>
        /// Gets or sets resource ID of the SSL name string
        /// </summary>
        /// <value>resource id of the ssl</value>
        [XmlElement("SSLStrId")]
        public uint SSL_NAME_RESOURCEID { get; set; }
        #endregion
    }
}
