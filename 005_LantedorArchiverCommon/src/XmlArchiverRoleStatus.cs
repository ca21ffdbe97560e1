/*
 * Wraps edge transfer statistics in an XML document with the root Role and serializes itself to
 * compact XML through SerializationHelper.
 */
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common
{
    [XmlRoot("Role")]
    public class XmlArchiverRoleStatus
    {
        public XmlEdgeTransferStats XmlEdgeTransferStats
        {
            get; set;
        }

        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlArchiverRoleStatus));
        }
    }
}
