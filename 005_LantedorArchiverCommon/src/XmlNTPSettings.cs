using System;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// NTP settings.
    /// </summary>
    [Serializable,XmlRoot("XmlNTPSettings")]
    public class XmlNTPSettings : IEquatable<XmlNTPSettings>, IComparable<XmlNTPSettings>
    {
        #region Serialized Properties

        /// <summary>
        /// Gets or sets the poll timeout.
        /// </summary>
        /// <value>
        /// The poll timeout.
        /// </value>
        [XmlAttribute("PollTimeout")]
        public uint PollTimeout { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        [XmlAttribute("Port")]
        public ushort Port { get; set; }

        /// <summary>
        /// Gets or sets the server.
        /// </summary>
        /// <value>
        /// The server.
        /// </value>
        [XmlAttribute("AdvancedSettings")]
        public string Server{ get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults: no server, port 123, poll timeout 1.
        /// </summary>
        public XmlNTPSettings()
        {
            Server = string.Empty;
            Port = 123;
            PollTimeout = 1;
        }

        #endregion

        #region IComparable Methods

        /// <summary>
        /// Orders by Server, then Port, then PollTimeout. A null Server throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(XmlNTPSettings other)
        {
             int result = Server.CompareTo(other.Server);

             if (result == 0)
             {
                 result = Port.CompareTo(other.Port);
             }

             if (result == 0)
             {
                 result = PollTimeout.CompareTo(other.PollTimeout);
             }

            return result;
        }

        #endregion

        #region IEquatable Methods

        public override bool Equals(object obj)
        {
            // Null goes to the base Equals, which returns false for null.
            if (obj == null)
                return base.Equals(obj);

            // Any other type is not equal.
            if (!(obj is XmlNTPSettings))
                return false;

            return Equals(obj as XmlNTPSettings);
        }

        public bool Equals(XmlNTPSettings other)
        {
            // An empty Server on either side acts as a wildcard. For example, "" equals "a" when
            // Port and PollTimeout match.
            if (!String.IsNullOrEmpty(Server) &&
                !String.IsNullOrEmpty(other.Server) &&
                !Server.Equals(other.Server))
            {
                return false;
            }

            return (Port == other.Port && PollTimeout == other.PollTimeout);
        }

        public override int GetHashCode()
        {
            // An empty Server matches any server in Equals, so only Port and PollTimeout are
            // hashed.
            return Port.GetHashCode() ^ PollTimeout.GetHashCode();
        }

        #endregion
    }
}
