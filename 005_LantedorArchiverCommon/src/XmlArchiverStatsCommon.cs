using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// XMLArchiverStats.
    /// </summary>
    public abstract class XmlArchiverStatsCommon
    {
        #region Properties

        /// <summary>
        /// Gets or sets the active cameras.
        /// </summary>
        /// <value>The active cameras.</value>
        [XmlElement("ActiveCameras")]
        public int ActiveCameras { get; set; }

        /// <summary>
        /// Gets or sets the archiving cameras.
        /// </summary>
        /// <value>The archiving cameras.</value>
        [XmlElement("ArchivingCameras")]
        public int ArchivingCameras { get; set; }

        /// <summary>
        /// Timestamps travel as strings so the XML holds a fixed UTC form, for example
        /// 2000-01-02T03:04:05Z. Seconds precision is kept and fractions are dropped.
        /// </summary>
        [XmlIgnore]
        public DateTime ArchivingSpanBegin
        {
            get
            {
                // A null string throws here, and the constructor sets empty to avoid that. If a
                // document lacks the element, the deserializer may leave it null. Empty maps to
                // DateTime.MinValue.
                if (ArchivingSpanBeginSerialize.Length > 0)
                {
                    // DateTime.Parse on a 'Z' string returns local time, not UTC, and uses the
                    // invariant culture. Unparseable text throws.
                    return DateTime.Parse(ArchivingSpanBeginSerialize, CultureInfo.InvariantCulture);
                }

                return DateTime.MinValue;
            }
            set
            {
                // The value is converted to UTC before formatting. An Unspecified kind is treated
                // as local by ToUniversalTime.
                ArchivingSpanBeginSerialize = value.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'", CultureInfo.InvariantCulture);
            }
        }

        [XmlElement("ArchivingSpanBegin")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ArchivingSpanBeginSerialize { get; set; }

        [XmlIgnore]
        public DateTime ArchivingSpanEnd
        {
            get
            {
                if (ArchivingSpanEndSerialize.Length > 0)
                {
                    return DateTime.Parse(ArchivingSpanEndSerialize, CultureInfo.InvariantCulture);
                }

                return DateTime.MinValue;
            }
            set
            {
                // This uses the same UTC round trip as ArchivingSpanBegin.
                ArchivingSpanEndSerialize = value.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'", CultureInfo.InvariantCulture);
            }
        }

        [XmlElement("ArchivingSpanEnd")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ArchivingSpanEndSerialize { get; set; }

        /// <summary>
        /// Gets or sets the archiving span minutes.
        /// </summary>
        /// <value>The archiving span minutes.</value>
        [XmlElement("ArchivingSpanMinutes")]
        public ulong ArchivingSpanMinutes { get; set; }

        /// <summary>
        /// Gets or sets the average disk usage per camera day.
        /// </summary>
        /// <value>The average disk usage per camera day.</value>
        [XmlElement("AverageDiskUsagePerCameraDay")]
        public long AverageDiskUsagePerCameraDay { get; set; }

        /// <summary>
        /// Gets or sets the average disk usage per day.
        /// </summary>
        /// <value>The average disk usage per day.</value>
        [XmlElement("AverageDiskUsagePerDay")]
        public long AverageDiskUsagePerDay { get; set; }

        /// <summary>
        /// Gets or sets the estimated remaing recording minute.
        /// </summary>
        /// <value>The estimated remaing recording minute.</value>
        [XmlElement("EstimatedRemainingRecordingMinutes")]
        public long EstimatedRemainingRecordingMinutes { get; set; }

        /// <summary>
        /// Gets or sets the total size of the protected.
        /// </summary>
        /// <value>The total size of the protected.</value>
        [XmlElement("TotalProtectedSize")]
        public long TotalProtectedSize { get; set; }

        /// <summary>
        /// Gets or sets the total size of the un-protected.
        /// </summary>
        /// <value>The total size of the un-protected.</value>
        [XmlElement("TotalUnprotectedSize")]
        public long TotalUnprotectedSize { get; set; }

        /// <summary>
        /// Gets or sets the total size of the un-protection pending.
        /// </summary>
        /// <value>The total size of the un-protection pending.</value>
        [XmlElement("TotalUnprotectionPendingSize")]
        public long TotalUnprotectionPendingSize { get; set; }

        /// <summary>
        /// Gets or sets the worst case bandwidth in kbits/sec.
        /// </summary>
        /// <value>The worst case bandwidth.</value>
        [XmlElement("WorstCaseBandwidthKbitSec")]
        public long WorstCaseBandwidthKbitSec { get; set; }
        #endregion
        
        protected XmlArchiverStatsCommon()
        {
            // Start with empty strings so the getters return MinValue instead of throwing on null.
            ArchivingSpanBeginSerialize = string.Empty;
            ArchivingSpanEndSerialize = string.Empty;
        }
    }
}
