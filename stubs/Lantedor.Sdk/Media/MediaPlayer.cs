/*
 * Stands in for the SDK's media player, which shows a camera's live or recorded video. It shows nothing: it
 * keeps where it plays. Archive playback lists the camera's recorded ranges; an export writes the parts of them
 * that fall in a span to a file. It is a DispatcherObject that converts to the UIElement an ElementHost shows, and
 * derives from no UIElement, so that code naming it still loads where WPF does not run (Mono).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;
using Lantedor.Sdk.Entities;

namespace Lantedor.Sdk.Media
{
    public class MediaPlayer : DispatcherObject, IDisposable
    {
        private Camera _camera;
        private bool _isArchive;

        public MediaPlayer()
        {
            LastRenderedFrameTime = DateTime.MinValue;
        }

        public PlaySpeed PlaySpeed { get; set; }

        /// <summary>
        /// DateTime.MinValue until a frame is shown.
        /// </summary>
        public DateTime LastRenderedFrameTime { get; private set; }

        /// <summary>
        /// The camera's recorded ranges while it plays its archive, else none.
        /// </summary>
        public List<DateTimeRange> PlaybackSequencesList
        {
            get { return _camera != null && _isArchive ? _camera.RecordedRanges.ToList() : new List<DateTimeRange>(); }
        }

        public void Initialize(Engine engine, Guid cameraGuid)
        {
            _camera = engine.GetCamera(cameraGuid);
        }

        public void PlayLive()
        {
            _isArchive = false;
            LastRenderedFrameTime = DateTime.UtcNow;
        }

        public void PlayArchive(DateTime startTime)
        {
            _isArchive = true;
            LastRenderedFrameTime = startTime;
        }

        public void SetLoopRange(DateTime startTime, DateTime endTime)
        {
        }

        public void RemoveLoop()
        {
        }

        public void Seek(DateTime time)
        {
            LastRenderedFrameTime = time;
        }

        public void Rewind()
        {
        }

        public void Pause()
        {
        }

        public void ResumePlaying()
        {
        }

        /// <summary>
        /// Writes the parts of the played recorded ranges that fall between startTime and endTime to the file, as
        /// recording elements like the directory file's.
        /// </summary>
        public void ExportVideo(DateTime startTime, DateTime endTime, string fileName)
        {
            new XElement("export", PlaybackSequencesList
                .Where(r => r.StartTime < endTime && r.EndTime > startTime)
                .Select(r => new XElement("recording",
                    new XAttribute("start", r.StartTime > startTime ? r.StartTime : startTime),
                    new XAttribute("end", r.EndTime < endTime ? r.EndTime : endTime)))).Save(fileName);
        }

        public void Stop()
        {
            _camera = null;
        }

        public void Dispose()
        {
            Stop();
        }

        public static implicit operator UIElement(MediaPlayer player)
        {
            return new Border { Background = Brushes.Black };
        }
    }
}
