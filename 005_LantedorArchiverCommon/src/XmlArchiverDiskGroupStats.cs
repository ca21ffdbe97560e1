using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// This class is used to deserialize the Archiver Statistics on the SDK. It is usually extracted from
    /// WebServiceAccessor's member field ArchiverStats when the webservice is called.
    /// </summary>
    public class XmlArchiverDiskGroupStats : XmlArchiverStatsCommon
    {
        #region Properties

        /// <summary>
        /// Guid and Name are public fields, not properties, but XmlSerializer still maps them to
        /// elements.
        /// </summary>
        [XmlElement("Guid")]
        public Guid Guid;

        /// <summary>
        /// Gets or sets the disk stats.
        /// </summary>
        /// <value>The disk stats.</value>
        [XmlArray("DiskStatsList")]
        [XmlArrayItem("DiskStats")]
        public List<XmlArchiverDiskStats> DiskStats { get; set; }

        /// <summary>
        /// Gets or sets the encoder stats.
        /// </summary>
        /// <value>The encoder stats.</value>
        [XmlArray("EncoderStatsList")]
        [XmlArrayItem("EncoderStats")]
        public List<XmlArchiverEncoderStats> EncoderStats { get; set; }

        [XmlElement("Name")]
        public string Name;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the total available space for disk.
        /// </summary>
        /// <returns>the total available space.</returns>
        public long GetTotalAvailableSpace()
        {
            // DiskStats must be non-null, since nothing here creates it. An empty list sums to 0.
            // A long sum throws OverflowException on overflow.
            return DiskStats.Sum(e => e.AvailableSpace);
        }

        /// <summary>
        /// Gets the total duration for disk.
        /// </summary>
        /// <returns>the total duration.</returns>
        public TimeSpan GetTotalDuration()
        {
            var duration = new TimeSpan();

            // EncoderStats must be non-null. Encoders with either timestamp missing add zero.
            foreach (XmlArchiverEncoderStats encoder in EncoderStats)
            {
                duration += encoder.TotalDuration;
            }

            return duration;
        }

        /// <summary>
        /// Gets the total free space for disk.
        /// </summary>
        /// <returns>the total free space.</returns>
        public long GetTotalFreeSpace()
        {
            return DiskStats.Sum(e => e.FreeSpace);
        }

        /// <summary>
        /// Gets the total load percent.
        /// </summary>
        /// <returns>total load percent double value.</returns>
        public double GetTotalLoadPercent()
        {
            var percent = 0.0;
            // Total capacity is taken as available plus used. For example, 300 available and 100
            // used gives 100/400 = 25%.
            long totalSpace = GetTotalAvailableSpace() + GetTotalUsedSpace();
            // Zero total gives 0% instead of dividing by zero.
            if (totalSpace > 0)
            {
                percent = ((double)GetTotalUsedSpace() / totalSpace) * 100.0;
            }
            return percent;
        }

        /// <summary>
        /// Gets the total size of the used space for disk.
        /// </summary>
        /// <returns>the total used space.</returns>
        public long GetTotalUsedSpace()
        {
            return DiskStats.Sum(e => e.UsedSpace);
        }

        #endregion
    }
}
