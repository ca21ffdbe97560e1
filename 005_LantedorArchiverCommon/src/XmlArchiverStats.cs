using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// This class is used to deserialize the Archiver Statistics on the SDK. It is usually extracted from
    /// WebServiceAccessor's member field ArchiverStats when the webservice is called.
    /// </summary>
    [XmlRoot("ArchiverStats")]
    public class XmlArchiverStats : XmlArchiverStatsCommon
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the archiver.
        /// </summary>
        /// <value>The name of the archiver.</value>
        [XmlElement("ArchiverName")]
        public string ArchiverName { get; set; }

        /// <summary>
        /// Gets or sets the capture time.
        /// </summary>
        /// <value>The capture time.</value>
        [XmlElement("CaptureTime")]
        public DateTime CaptureTime { get; set; }

        /// <summary>
        /// Gets or sets the list of disk groups of the archiver.
        /// </summary>
        /// <value>The list of disk groups.</value>
        [XmlArray("DiskGroupStatsList")]
        [XmlArrayItem("DiskGroupStats")]
        public List<XmlArchiverDiskGroupStats> DiskGroupStats { get; set; }

        #endregion
    }
}
