/*
 * Holds the scheduled archiving modes of a video recording as XML-serializable objects. Each
 * ScheduledArchivingMode pairs a schedule Guid with a mode number and is written as a Mode element
 * inside a Modes element. VideoRecordingXml leaves list comparison to ListEqualsHelper.ListEquals.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Lantedor.Archiver.Common;

namespace Lantedor.Synergis.Common.XmlBusinessObjects.VideoSurveillance
{
    /// <summary>
    /// Video recording settings.
    /// </summary>
    public class VideoRecordingXml
    {
        [XmlArray("Modes"), XmlArrayItem("Mode")]
        public List<ScheduledArchivingMode> ScheduledArchivingModes { get; set; }

        public VideoRecordingXml()
        {
            // Starting with an empty list gives Equals and GetHashCode a list to read before any
            // Mode is added.
            ScheduledArchivingModes = new List<ScheduledArchivingMode>();
        }

        public override bool Equals(object obj)
        {
            VideoRecordingXml other = obj as VideoRecordingXml;
            return other != null && ListEqualsHelper.ListEquals(ScheduledArchivingModes, other.ScheduledArchivingModes);
        }

        public override int GetHashCode()
        {
            return ScheduledArchivingModes.Count;
        }
    }

    /// <summary>
    /// The archiving mode used during one schedule.
    /// </summary>
    public class ScheduledArchivingMode : IEquatable<ScheduledArchivingMode>, IComparable<ScheduledArchivingMode>
    {
        [XmlAttribute("Schedule")]
        public Guid Schedule { get; set; }

        [XmlAttribute("Mode")]
        public int Mode { get; set; }

        public bool Equals(ScheduledArchivingMode other)
        {
            return other != null && Schedule == other.Schedule && Mode == other.Mode;
        }

        public int CompareTo(ScheduledArchivingMode other)
        {
            int result = Schedule.CompareTo(other.Schedule);
            // Orders by schedule Guid first, then by mode number, so for the same schedule mode 1
            // sorts before mode 3.
            return result != 0 ? result : Mode.CompareTo(other.Mode);
        }
    }
}
