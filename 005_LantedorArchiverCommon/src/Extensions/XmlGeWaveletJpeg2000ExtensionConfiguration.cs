using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// The XmlRoot name differs in case from the class name; the root element of stored settings
    /// must match this attribute exactly, or deserialization falls back to the defaults.
    /// </summary>
    [Serializable]
    [XmlRoot("XmlGEWaveletJpeg2000ExtensionConfiguration")]
    public sealed class XmlGEWaveletJpeg2000Extensionconfiguration : XmlVideoUnitExtensionConfiguration
    {
        /// <summary>
        /// The transaction timeout
        /// </summary>
        [XmlElement("TransactionTimeout")]
        public int TransactionTimeout { get; set; }

        /// <summary>
        /// The Command Port
        /// </summary>
        /// <value>The conmmand port.</value>
        [XmlElement("CommandPort")]
        public int CommandPort { get; set; }

        /// <summary>
        /// The unicast period
        /// </summary>
        [XmlElement("UnicastPeriod")]
        public int UnicastPeriod { get; set; }

        /// <summary>
        /// The Default password for the unit
        /// </summary>
        [XmlElement("DefaultPassword")]
        public string DefaultPassword { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlGEWaveletJpeg2000Extensionconfiguration"/> class.
        /// </summary>
        public XmlGEWaveletJpeg2000Extensionconfiguration()
        {
            // Defaults applied when the stored XML omits an element; the extension sends the
            // command port, unicast period and timeout from here to the unit.
            TransactionTimeout = 5;
            CommandPort = 1024;
            UnicastPeriod = 1;
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlGEWaveletJpeg2000Extensionconfiguration));
        }

        /// <summary>
        /// Deserializes the specified S XML.
        /// </summary>
        /// <param name="sXml">The S XML.</param>
        public static XmlGEWaveletJpeg2000Extensionconfiguration Deserialize(string sXml)
        {
            // Any empty or unreadable input falls through to a default instance, so the caller
            // never receives null.
            if (!string.IsNullOrEmpty(sXml))
            {
                var serializer = new XmlSerializer(typeof(XmlGEWaveletJpeg2000Extensionconfiguration));
                try
                {
                    using (var textReader = new StringReader(sXml))
                    {
                        return serializer.Deserialize(textReader) as XmlGEWaveletJpeg2000Extensionconfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            // A parse failure is swallowed, and it yields the same result as having no settings at
            // all.
            return new XmlGEWaveletJpeg2000Extensionconfiguration();
        }
    }
}
