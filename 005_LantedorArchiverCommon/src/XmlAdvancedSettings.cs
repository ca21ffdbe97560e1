using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// Advanced setting item.
    /// </summary>
    [Serializable, XmlType("Setting")]
    public sealed class XmlSettingItem
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [XmlElement(ElementName = "Value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="XmlSettingItem"/> value is numeric.
        /// </summary>
        [XmlIgnore]
        public bool IsNumeric
        {
            get
            {
                int x;
                // Value must not be null: a null Value throws here instead of reporting false. An
                // empty string is rejected before parsing.
                return (Value.Length > 0 && Int32.TryParse(Value, out x));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="XmlSettingItem"/> value is int.
        /// </summary>
        [XmlIgnore]
        public int ValueInt
        {
            get
            {
                // Like IsNumeric, this throws on a null Value. An empty string gives 0.
                if (Value.Length > 0)
                {
                    int value;
                    // The TryParse result is ignored, so non-numeric text such as "abc" gives 0,
                    // the same as a stored "0". Check IsNumeric to tell the two apart.
                    Int32.TryParse(Value, out value);
                    return value;
                }
                return 0;
            }
            set { Value = value.ToString(); }
        }
    }

    /// <summary>
    /// XML Advanced Setting.
    /// </summary>
    [Serializable, XmlType("AdvancedSettings")]
    public sealed class XmlAdvancedSettings : List<XmlSettingItem>
    {
        /// <summary>
        /// Serializes the XmlAdvancedSettings to XML.
        /// </summary>
        /// <returns>Serialized XML.</returns>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlAdvancedSettings));
        }

        /// <summary>
        /// Deserializes the XML to <see cref="XmlAdvancedSettings" />.
        /// </summary>
        public static XmlAdvancedSettings Deserialize(string sXml)
        {
            // Null or empty input gives an empty list rather than null, so callers can enumerate
            // the result without a check.
            if (!string.IsNullOrEmpty(sXml))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(XmlAdvancedSettings));

                try
                {
                    using (StringReader sr = new StringReader(sXml))
                    {
                        // Malformed XML is swallowed by the catch below and falls through to an
                        // empty list. If the root deserializes to another type, the "as" cast
                        // yields null.
                        return serializer.Deserialize(sr) as XmlAdvancedSettings;
                    }
                }
                catch (Exception) { }
            }
            return new XmlAdvancedSettings();
        }
    }
}
