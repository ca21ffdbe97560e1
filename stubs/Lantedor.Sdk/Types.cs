/*
 * Stands in for the SDK's small types: report and entity kinds, PTZ commands and a time range.
 */
using System;

namespace Lantedor.Sdk
{
    public enum ReportType
    {
        Configuration
    }

    public enum EntityType
    {
        Camera
    }

    public enum PtzCommandType
    {
        GoToPreset,
        MovePanTilt,
        Stop,
        Zoom,
        StopZoom
    }

    public class DateTimeRange
    {
        public DateTimeRange(DateTime startTime, DateTime endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
        }

        public DateTime StartTime { get; private set; }

        public DateTime EndTime { get; internal set; }
    }
}
