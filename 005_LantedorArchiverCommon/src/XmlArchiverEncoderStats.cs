using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// This class provide statistics for each archiving encoder of the archiver.
    /// </summary>
    public class XmlArchiverEncoderStats
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this encoder is archived.
        /// </summary>
        /// <value><c>true</c> if archived; otherwise, <c>false</c>.</value>
        [XmlElement("Archived")]
        public bool Archived { get; set; }

        /// <summary>
        /// Gets or sets the archiving bandwidth.
        /// </summary>
        /// <value>The archiving bandwidth.</value>
        [XmlElement("ArchivingBandwidth")]
        public long ArchivingBandwidth { get; set; }

        /// <summary>
        /// Gets or sets the archiving status.
        /// </summary>
        /// <value>The archiving status.</value>
        [XmlElement("ArchivingStatus")]
        public long ArchivingStatus { get; set; }

        /// <summary>
        /// Gets or sets the audio recv bitrate.
        /// </summary>
        /// <value>The audio recv bitrate.</value>
        [XmlElement("AudioRecvBitrate")]
        public double AudioRecvBitrate { get; set; }

        /// <summary>
        /// Gets or sets the audio write bitrate.
        /// </summary>
        /// <value>The audio write bitrate.</value>
        [XmlElement("AudioWriteBitrate")]
        public double AudioWriteBitrate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is detected.
        /// </summary>
        /// <value><c>true</c> if detected; otherwise, <c>false</c>.</value>
        [XmlElement("Detected")]
        public bool Detected { get; set; }

        /// <summary>
        /// Gets or sets the duration sop.
        /// </summary>
        /// <value>The duration sop.</value>
        [XmlIgnore]
        public DateTime DurationSop
        {
            get
            {
                // Unlike the common stats, these getters tolerate null strings as well as empty.
                if (this.DurationStopSerialize != null && this.DurationStopSerialize.Length > 0)
                {
                    // The parsed time comes back as local time from a UTC string. Both ends are
                    // parsed the same way, so the difference is unaffected.
                    return DateTime.Parse(this.DurationStopSerialize);
                }
                return DateTime.MinValue;
            }
            set
            {
                // The value is stored in UTC at whole-second precision.
                this.DurationStopSerialize = value.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'");
            }
        }

        /// <summary>
        /// Gets or sets the duration start.
        /// </summary>
        /// <value>The duration start.</value>
        [XmlIgnore]
        public DateTime DurationStart
        {
            get
            {
                if (this.DurationStartSerialize != null && this.DurationStartSerialize.Length > 0)
                {
                    return DateTime.Parse(this.DurationStartSerialize);
                }
                return DateTime.MinValue;
            }
            set
            {
                this.DurationStartSerialize = value.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'");
            }
        }

        [XmlElement("DurationStart")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DurationStartSerialize { get; set; }

        [XmlElement("DurationStop")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DurationStopSerialize { get; set; }

        /// <summary>
        /// Gets or sets the unique id.
        /// </summary>
        /// <value>The unique id.</value>
        [XmlElement("Guid")]
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets the recording problem.
        /// </summary>
        /// <value>The recording problem.</value>
        [XmlElement("RecordingProblem")]
        public long RecordingProblem { get; set; }

        /// <summary>
        /// Gets or sets the state of the recording.
        /// </summary>
        /// <value>The state of the recording.</value>
        [XmlElement("RecordingState")]
        public long RecordingState { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this encoder is running.
        /// </summary>
        /// <value><c>true</c> if running; otherwise, <c>false</c>.</value>
        [XmlElement("Running")]
        public bool Running { get; set; }

        /// <summary>
        /// Gets the duration of the archiving of this encoder.
        /// </summary>
        /// <value>The total duration of a Coder.</value>
        public TimeSpan TotalDuration
        {
            get
            {
                var timeSpan = new TimeSpan();
                // If either end is unset, the duration is zero rather than a span from MinValue.
                if (DurationSop != DateTime.MinValue && DurationStart != DateTime.MinValue)
                {
                    // A stop before start yields a negative span, which GetTotalDuration will
                    // subtract.
                    timeSpan = DurationSop - DurationStart;
                }
                return timeSpan;
            }
        }

        /// <summary>
        /// Gets or sets the video recv bitrate.
        /// </summary>
        /// <value>The video recv bitrate.</value>
        [XmlElement("VideoRecvBitrate")]
        public double VideoRecvBitrate { get; set; }

        /// <summary>
        /// Gets or sets the video write bitrate.
        /// </summary>
        /// <value>The video write bitrate.</value>
        [XmlElement("VideoWriteBitrate")]
        public double VideoWriteBitrate { get; set; }
        #endregion
    }
}
