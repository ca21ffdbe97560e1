using System;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// The XmlRoot name must match the root element of the stored settings, or Deserialize returns
    /// the defaults.
    /// </summary>
    [Serializable]
    [XmlRoot("XmlGenericPlusExtensionConfiguration")]
    public sealed class XmlGenericPlusExtensionConfiguration : XmlVideoUnitExtensionConfiguration
    {
        /// <summary>
        /// The transaction timeout
        /// </summary>
        [XmlElement("TransactionTimeout")]
        public int TransactionTimeout { get; set; }

        /// <summary>
        /// The Default password for the unit
        /// </summary>
        [XmlElement("DefaultPassword")]
        public string DefaultPassword { get; set; }

        /// <summary>
        /// The Default username for the unit
        /// </summary>
        [XmlElement("DefaultUsername")]
        public string DefaultUsername { get; set; }

        /// <summary>
        /// The unicast period
        /// </summary>
        [XmlElement("UnicastPeriod")]
        public int UnicastPeriod { get; set; }

        /// <summary>
        /// Whether or not the https protocol is used
        /// </summary>
        [XmlElement("UseHttps")]
        public bool UseHttps { get; set; }

        /// <summary>
        /// Defaults are used for elements the stored XML omits; UseHttps is left false, which the
        /// extension writes as "0".
        /// </summary>
        public XmlGenericPlusExtensionConfiguration()
        {
            TransactionTimeout = 15;
            UnicastPeriod = 1;
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlGenericPlusExtensionConfiguration));
        }

        /// <summary>
        /// Deserializes the specified S XML.
        /// </summary>
        /// <param name="sXml">The S XML.</param>
        public static XmlGenericPlusExtensionConfiguration Deserialize(string sXml)
        {
            // Empty or unreadable input produces a default instance, so ToOmnicastXml never has to
            // handle null.
            if (!string.IsNullOrEmpty(sXml))
            {
                var serializer = new XmlSerializer(typeof(XmlGenericPlusExtensionConfiguration));
                try
                {
                    using (var textReader = new StringReader(sXml))
                    {
                        return serializer.Deserialize(textReader) as XmlGenericPlusExtensionConfiguration;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new XmlGenericPlusExtensionConfiguration();
        }
    }

    /// <summary>
    /// A single parameter of the capabilities reported by a generic plus video unit.
    /// </summary>
    [Serializable]
    public class XmlGenericPlusExtensionCaps_Params
    {
        /// <summary>
        /// Parameter name
        /// </summary>
        [XmlAttribute("Param")]
        public string Param { get; set; }

        /// <summary>
        /// Parameter value
        /// </summary>
        [XmlAttribute("Value")]
        public string Value { get; set; }

        /// <summary>
        /// Return a Boolean version of the value
        /// </summary>
        /// <returns></returns>
        public bool GetBoolean()
        {
            bool b;
            // A failed parse leaves the value false, so a missing value, an unrecognised one or
            // "1" all read as false; only "true" or "false" in any letter case parse.
            bool.TryParse(Value, out b);

            return b;
        }

        /// <summary>
        /// Sets the Boolean value
        /// </summary>
        /// <param name="value"></param>
        public void SetBoolean(bool value)
        {
            // This writes "True" or "False", which GetBoolean reads back unchanged.
            Value = value.ToString();
        }
    }

    /// <summary>
    /// The capabilities reported by a generic plus video unit.
    /// </summary>
    [Serializable]
    [XmlRoot("OnDiscoveryGetCaps")]
    public sealed class XmlGenericPlusExtensionCaps
    {
        /// <summary>
        /// Kept null until first read; the getter creates the list lazily.
        /// </summary>
        private System.Collections.Generic.List<XmlGenericPlusExtensionCaps_Params> parameters;

        /// <summary>
        /// The capability parameters.
        /// </summary>
        [XmlElement("Params")]
        public System.Collections.Generic.List<XmlGenericPlusExtensionCaps_Params> Params
        {
            get
            {
                return parameters ?? (parameters = new System.Collections.Generic.List<XmlGenericPlusExtensionCaps_Params>());
            }
        }

        /// <summary>
        /// Deserializes the specified serialized XML string.
        /// </summary>
        /// <param name="sXml">The serialized XML string.</param>
        public static XmlGenericPlusExtensionCaps Deserialize(string sXml)
        {
            // Unlike the configuration classes, this returns null on empty or unreadable input, so
            // callers must check for null.
            if (!string.IsNullOrEmpty(sXml))
            {
                var serializer = new XmlSerializer(typeof(XmlGenericPlusExtensionCaps));
                try
                {
                    using (var textReader = new StringReader(sXml))
                    {
                        return serializer.Deserialize(textReader) as XmlGenericPlusExtensionCaps;
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }
    }
}
