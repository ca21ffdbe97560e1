/*
 * Holds the AutoVu extension's settings as an XML-serializable object based on
 * XmlVideoUnitExtensionConfiguration. Serialize produces the stored text, and the static
 * Deserialize rebuilds an object from that text. Deserialize returns a fresh default instance when
 * the text is null or empty, or when parsing throws.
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
    [XmlRoot("XmlAutoVuExtensionConfiguration")]
    public sealed class XmlAutoVuExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        [XmlElement("DefaultPassword")]
        public String DefaultPassword { get; set; }

        [XmlElement("DefaultUsername")]
        public String DefaultUsername { get; set; }

        [XmlElement("TransactionTimeout")]
        public Int32 TransactionTimeout { get; set; }

        [XmlElement("UnicastPeriod")]
        public Int32 UnicastPeriod { get; set; }

        /// <summary>
        /// HTTPS is off by default, because this constructor leaves the Boolean at false.
        /// </summary>
        [XmlElement("UseHttps")]
        public Boolean UseHttps { get; set; }

        /// <summary>
        /// XmlSerializer calls this constructor before filling elements, so a missing
        /// TransactionTimeout or UnicastPeriod keeps 15 or 1. The credentials stay null unless
        /// present in the XML.
        /// </summary>
        public XmlAutoVuExtensionConfiguration()
        {
            this.TransactionTimeout = 15;
            this.UnicastPeriod = 1;
        }

        public static XmlAutoVuExtensionConfiguration Deserialize(String sXml)
        {
            // Empty or null text is not parsed and yields the default instance.
            if (!String.IsNullOrEmpty(sXml))
            {
                XmlSerializer xs = new XmlSerializer(typeof(XmlAutoVuExtensionConfiguration));

                try
                {
                    using (StringReader sr = new StringReader(sXml))
                    {
                        // Parse errors of any kind fall through the empty catch to the default
                        // instance returned below.
                        return xs.Deserialize(sr) as XmlAutoVuExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlAutoVuExtensionConfiguration();
        }

        public String Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlAutoVuExtensionConfiguration));
        }
    }

    #endregion
}
