/*
 * Discovery settings message for Archiver units; the class declares no properties, so its XML
 * carries no settings of its own, and both directions of conversion go through
 * SerializationHelper.
 */
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.UnitDiscoveryConfig
{
    /// <summary>
    /// ArchiverDiscoveryConfig provide message containing discovery configuration of Archiver version
    /// </summary>
    [XmlRoot("ArchiverDiscoveryConfig")]
    public class ArchiverDiscoveryConfig
    {
        public static ArchiverDiscoveryConfig Deserialize(string xml)
        {
            return SerializationHelper.Deserialize<ArchiverDiscoveryConfig>(xml);
        }

        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(ArchiverDiscoveryConfig));
        }
    }
}
