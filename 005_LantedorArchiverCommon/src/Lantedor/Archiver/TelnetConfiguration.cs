/*
 * Holds telnet settings for both XML and data-contract serialization. The password travels as its
 * encrypted text through XmlEncryptedPassword, while the EncryptedPassword object itself is left
 * out of the XML.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Lantedor.Archiver
{
    [Serializable]
    [DataContract]
    public class TelnetConfiguration
    {
        [DataMember]
        [XmlElement]
        public bool Enabled { get; set; }

        [XmlIgnore]
        public EncryptedPassword EncryptedPassword { get; set; }

        [XmlElement]
        [DataMember]
        public string XmlEncryptedPassword
        {
            // Reads EncryptedPassword directly, so EncryptedPassword must be non-null here; the
            // constructor sets it.
            get { return EncryptedPassword.Password; }
            set
            {
                // DataContractSerializer does not run the constructor, so EncryptedPassword can be
                // null here; the encrypted text is then stored as is, with no second encryption.
                if (EncryptedPassword == null)
                    EncryptedPassword = new EncryptedPassword();
                EncryptedPassword.Password = value;
            }
        }

        [XmlElement]
        [DataMember]
        public short Port { get; set; }

        [DataMember]
        [XmlElement]
        public string GreetingMessage { get; set; }

        /// <summary>
        /// Defaults: enabled, port 5602, a greeting, and a password made from an empty string.
        /// </summary>
        public TelnetConfiguration()
        {
            Enabled = true;
            Port = 5602;
            EncryptedPassword = new EncryptedPassword();
            GreetingMessage = "Greetings!";
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check, so an instance of a derived type never equals this one.
            if (obj.GetType() != typeof(TelnetConfiguration)) return false;
            return Equals((TelnetConfiguration)obj);
        }

        public bool Equals(TelnetConfiguration telnetConfiguration)
        {
            if (telnetConfiguration == null)
                return false;
            // GreetingMessage is not compared, so two configurations that differ only in greeting
            // are equal.
            return EncryptedPassword.Equals(telnetConfiguration.EncryptedPassword) &&
                   Enabled == telnetConfiguration.Enabled &&
                   Port == telnetConfiguration.Port;
        }

        public override int GetHashCode()
        {
            // Hashes the same three fields that Equals compares, multiplying by 397 before each
            // xor so the field order affects the result.
            int hash = Enabled.GetHashCode();
            hash = (hash * 397) ^ (EncryptedPassword != null ? EncryptedPassword.GetHashCode() : 0);
            hash = (hash * 397) ^ Port.GetHashCode();
            return hash;
        }
    }
}
