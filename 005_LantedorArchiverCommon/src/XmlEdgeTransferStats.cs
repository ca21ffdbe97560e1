/*
 * Models edge transfer statistics as a list of Encoder elements inside EdgeTransfers, one per
 * encoder. The stats can serialize themselves to compact XML or build a map of the encoders keyed
 * by GUID.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common
{
    public class XmlEdgeTransferStatsEncoder
    {
        [XmlElement("GUID")]
        public Guid EncoderGUID { get; set; }

        [XmlElement("TransferRate")]
        public uint TransferRate { get; set; }

        [XmlElement("Progress")]
        public uint Progress { get; set; }

        /// <summary>
        /// Kept as the raw string from the XML and parsed only when LastFrame is read.
        /// </summary>
        [XmlElement("LastFrame")]
        public string LastFrameSerialize { get; set; }

        [XmlIgnore]
        public DateTime LastFrame
        {
            get
            {
                if (LastFrameSerialize != null && LastFrameSerialize.Length > 0)
                {
                    // DateTime.Parse uses the current culture and throws on text it cannot parse,
                    // while null or empty text gives DateTime.MinValue.
                    return DateTime.Parse(LastFrameSerialize);
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
        }

        public XmlEdgeTransferStatsEncoder()
        {
            TransferRate = 0;
            Progress     = 0;
        }
    }

    [XmlRoot("Stats")]
    public class XmlEdgeTransferStats
    {
        [XmlArray("EdgeTransfers"), XmlArrayItem("Encoder")]
        public List<XmlEdgeTransferStatsEncoder> Encoders { get; set; }

        public XmlEdgeTransferStats()
        {
            // Starts empty, so BuildEncoderMap returns an empty map for a freshly made object.
            Encoders = new List<XmlEdgeTransferStatsEncoder>();
        }

        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof(XmlEdgeTransferStats));
        }

        public Dictionary<Guid, XmlEdgeTransferStatsEncoder> BuildEncoderMap()
        {
            Dictionary<Guid, XmlEdgeTransferStatsEncoder> result = new Dictionary<Guid, XmlEdgeTransferStatsEncoder>();

            foreach (XmlEdgeTransferStatsEncoder encoderStats in Encoders)
            {
                // Dictionary.Add throws on a repeated GUID, so two Encoder entries with the same
                // GUID make the whole map fail.
                result.Add(encoderStats.EncoderGUID, encoderStats);
            }

            return result;
        }
    }
}
