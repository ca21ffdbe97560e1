/*
 * Holds the Axis extension's settings as an XML-serializable object based on
 * XmlVideoUnitExtensionConfiguration. Serialize produces the text kept by AxisExtension, and the
 * static Deserialize rebuilds the object from it. Deserialize returns defaults when the text is
 * null, empty or unparsable.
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
    [XmlRoot("XmlAxisExtensionConfiguration")]
    public sealed class XmlAxisExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        /// <summary>
        /// Defaults to true in the constructor, so it is enabled unless the XML explicitly contains
        /// false.
        /// </summary>
        [XmlElement("UseDNS")]
        public Boolean UseDNS { get; set; }

        [XmlElement("DefaultPassword")]
        public String DefaultPassword { get; set; }

        [XmlElement("DefaultUsername")]
        public String DefaultUsername { get; set; }

        /// <summary>
        /// Defaults to 554 when the element is absent from the XML.
        /// </summary>
        [XmlElement("RtspPort")]
        public Int32 RtspPort { get; set; }

        [XmlElement("TransactionTimeout")]
        public Int32 TransactionTimeout { get; set; }

        [XmlElement("UnicastPeriod")]
        public Int32 UnicastPeriod { get; set; }

        [XmlElement("UseHttps")]
        public Boolean UseHttps { get; set; }

        /// <summary>
        /// XmlSerializer runs this constructor before assigning elements, so every setting missing
        /// from the stored XML keeps the value assigned here. The credentials have no default and
        /// remain null.
        /// </summary>
        public XmlAxisExtensionConfiguration()
        {
            this.RtspPort = 554;
            this.TransactionTimeout = 15;
            this.UnicastPeriod = 1;
            this.UseHttps = false;
            this.UseDNS = true;
        }
        public String Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlAxisExtensionConfiguration));
        }
        public static XmlAxisExtensionConfiguration Deserialize(String sXml)
        {
            // Null or empty input bypasses the serializer and returns the default instance.
            if (!String.IsNullOrEmpty(sXml))
            {
                XmlSerializer xs = new XmlSerializer(typeof(XmlAxisExtensionConfiguration));

                try
                {
                    using (StringReader sr = new StringReader(sXml))
                    {
                        // Any parse failure is caught and discarded, so callers always receive an
                        // object and never see the exception.
                        return xs.Deserialize(sr) as XmlAxisExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlAxisExtensionConfiguration();
        }
    }

    #endregion
}
