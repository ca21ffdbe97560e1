using System.Xml.Serialization;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// This class provide statistics for each archiving disk of the archiver.
    /// </summary>
    public class XmlArchiverDiskStats
    {
        #region Properties

        /// <summary>
        /// Gets or sets the size of the available space on the disk.
        /// </summary>
        /// <value>The size of the available space.</value>
        [XmlElement("AvailableSpace")]
        public long AvailableSpace { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this disk for the is current disk, ie, writing video files.
        /// </summary>
        /// <value><c>true</c> if current; otherwise, <c>false</c>.</value>
        [XmlElement("Current")]
        public bool Current { get; set; }

        /// <summary>
        /// Gets or sets the size of the free space.
        /// </summary>
        /// <value>The size of the free space.</value>
        [XmlElement("FreeSpace")]
        public long FreeSpace { get; set; }

        /// <summary>
        /// Gets the load, in percent, compared to the total space available for that disk.
        /// </summary>
        /// <value>The load percent.</value>
        public double LoadPercent
        {
            get
            {
                var percent = 0.0;
                // For example, 750 available and 250 used gives 25%. A zero total returns 0 rather
                // than NaN.
                long totalSpace = AvailableSpace + UsedSpace;
                if (totalSpace > 0)
                {
                    percent = ((double)UsedSpace / totalSpace) * 100.0;
                }
                return percent;
            }
        }

        /// <summary>
        /// Gets or sets the name of the disk.
        /// </summary>
        /// <value>The name.</value>
        [XmlElement("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets whether the readonly value of the disk.
        /// </summary>
        /// <value><c>true</c> if RW; otherwise, <c>false</c>.</value>
        [XmlElement("RW")]
        public bool Rw { get; set; }

        /// <summary>
        /// Gets or sets the size of the used space.
        /// </summary>
        /// <value>The size of the used space.</value>
        [XmlElement("UsedSpace")]
        public long UsedSpace { get; set; }

        #endregion
    }
}
