using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// This holds per-archiver stats keyed by id. The dictionary is not XML-serializable, so it is
    /// exposed through ArchiverStatisticsArray.
    /// </summary>
    public class XmlArchiverRoleStatistics
    {
        [XmlIgnore]
        public Dictionary<Guid, XmlArchiverStats> ArchiverStatistics { get; private set; }

        /// <summary>
        /// Gets or sets a property that represents a serializable list of key pairs &lt;Id, XmlArchiverStats&gt;
        /// </summary>
        /// <remarks>Do not use this member outside of the Web Service instances.
        /// Instead, use <see cref="ArchiverStatistics"/></remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ArchiverStatsItem[] ArchiverStatisticsArray
        {
            get
            {
                if (ArchiverStatistics == null)
                {
                    return null;
                }

                // The getter builds a fresh array each time, so changing its elements' Id does not
                // update the dictionary.
                return ArchiverStatistics.Select(statsKvp => new ArchiverStatsItem
                {
                    Id = statsKvp.Key,
                    Stats = statsKvp.Value
                }).ToArray();
            }
            set
            {
                // Null resets to an empty dictionary, so ArchiverStatistics stays non-null after
                // deserialization.
                if (value == null)
                {
                    ArchiverStatistics = new Dictionary<Guid, XmlArchiverStats>();
                }
                else
                {
                    // A duplicate Id throws ArgumentException.
                    ArchiverStatistics = value.ToDictionary(statsItem => statsItem.Id, statsItem => statsItem.Stats);
                }
            }
        }

        public XmlArchiverRoleStatistics()
        {
            this.ArchiverStatistics = new Dictionary<Guid, XmlArchiverStats>();
        }

        /// <summary>
        /// Deserialize the xml into an XmlArchiverRoleStatistics object.
        /// </summary>
        /// <param name="xml">xml to be deserialized.</param>
        /// <returns>Deserialized object.</returns>
        public static XmlArchiverRoleStatistics Deserialize(string xml)
        {
            return SerializationHelper.Deserialize<XmlArchiverRoleStatistics>(xml);
        }

        /// <summary>
        /// Serializes this object into an xml string.
        /// </summary>
        /// <remarks>This object can be restored using <see cref="Deserialize"/></remarks>
        /// <returns>Resulting xml.</returns>
        public string Serialize()
        {
           return SerializationHelper.SerializeToCompactXml(this, typeof(XmlArchiverRoleStatistics));
        }

        /// <summary>
        /// This type is public with settable members so XmlSerializer can write it as an element.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class ArchiverStatsItem
        {
            public Guid Id { get; set; }
            public XmlArchiverStats Stats { get; set; }
        }
    }
}
