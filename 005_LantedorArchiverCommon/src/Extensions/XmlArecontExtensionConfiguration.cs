/*
 * Holds the Arecont extension's settings as an XML-serializable object that derives from
 * XmlVideoUnitExtensionConfiguration. Serialize turns it into text for storage, and the static
 * Deserialize turns such text back into an object. Deserialize falls back to a new default
 * instance whenever the text is null, empty or cannot be parsed.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Lantedor.Serialization;


namespace Lantedor.Archiver.Common.Extensions
{
    #region Extensions settings

    [Serializable]
    [XmlRoot("XmlArecontExtensionConfiguration")]
    public sealed class XmlArecontExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        [XmlElement("TransactionTimeout")]
        public Int32 TransactionTimeout { get; set; }

        [XmlElement("DefaultPassword")]
        public String DefaultPassword { get; set; }

        [XmlElement("DefaultUsername")]
        public String DefaultUsername { get; set; }

        [XmlElement("UnicastPeriod")]
        public Int32 UnicastPeriod { get; set; }

        /// <summary>
        /// XmlSerializer runs this constructor before it reads any elements, so a value missing
        /// from the XML keeps the default set here: a timeout of 15 and a unicast period of 1.
        /// </summary>
        public XmlArecontExtensionConfiguration()
        {
            this.TransactionTimeout = 15;
            this.UnicastPeriod = 1;
        }
        public String Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlArecontExtensionConfiguration));
        }
        public static XmlArecontExtensionConfiguration Deserialize(String sXml)
        {
            // Null or empty input skips parsing and goes straight to the default instance.
            if (!String.IsNullOrEmpty(sXml))
            {
                XmlSerializer xs = new XmlSerializer(typeof(XmlArecontExtensionConfiguration));

                try
                {
                    using (StringReader sr = new StringReader(sXml))
                    {
                        // Any exception thrown while parsing is swallowed, so malformed XML
                        // silently yields the defaults below.
                        return xs.Deserialize(sr) as XmlArecontExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlArecontExtensionConfiguration();
        }
    }

    #endregion
}
