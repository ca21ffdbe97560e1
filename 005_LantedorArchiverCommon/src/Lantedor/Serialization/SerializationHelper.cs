/*
 * Turns objects into compact XML strings and back with XmlSerializer. Serializing writes through
 * an XmlWriter into a StringWriter. Deserializing reads from a StringReader and casts the result
 * to the requested type.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Lantedor.Serialization
{
    /// <summary>
    /// XmlSerializer shortcuts for the settings strings.
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Serializes without XML declaration, namespaces or indentation.
        /// </summary>
        public static string SerializeToCompactXml(object value, Type type)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps the xmlns:xsi and xmlns:xsd
            // attributes off the root element.
            namespaces.Add(string.Empty, string.Empty);
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = false };

            using (StringWriter writer = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
                {
                    new XmlSerializer(type).Serialize(xmlWriter, value, namespaces);
                }
                // Read only after the XmlWriter is disposed, because disposing it flushes its
                // buffered output into the StringWriter.
                return writer.ToString();
            }
        }

        public static T Deserialize<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
