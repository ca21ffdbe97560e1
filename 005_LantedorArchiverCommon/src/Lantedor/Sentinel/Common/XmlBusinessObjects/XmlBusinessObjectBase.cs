using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml.Serialization;

namespace Lantedor.Sentinel.Common.XmlBusinessObjects
{
    /// <summary>
    /// Base of the business objects kept as XML.
    /// </summary>
    [Serializable]
    public abstract class XmlBusinessObjectBase
    {
        private static readonly ConcurrentDictionary<Type, XmlSerializer> s_serializers = new ConcurrentDictionary<Type, XmlSerializer>();

        protected XmlBusinessObjectBase()
        {
        }

        /// <param name="type">The type the object is serialized as.</param>
        protected XmlBusinessObjectBase(Type type)
        {
        }

        /// <summary>
        /// Reads an object of the given type from its XML.
        /// </summary>
        /// <param name="useCache">True to reuse the serializer kept for the type.</param>
        public static object Deserialize(string xml, Type type, bool useCache)
        {
            XmlSerializer serializer = useCache ? s_serializers.GetOrAdd(type, t => new XmlSerializer(t)) : new XmlSerializer(type);
            using (StringReader reader = new StringReader(xml))
            {
                return serializer.Deserialize(reader);
            }
        }
    }
}
