/*
 * Stands in for the SDK's media player, which shows a camera's live or recorded video. It shows nothing: it
 * keeps a play clock. Live, the frame time is the current time; in the archive it moves from where playback
 * started or was sought, at 1, 2, 4 or 8 times (PlaySpeed), forward after ResumePlaying, backward after Rewind,
 * not at all while paused, and wraps within the loop range while one is set. Archive playback lists the camera's
 * recorded ranges; an export writes the parts of them that fall in a span to a file. It is a DispatcherObject that
 * converts to the UIElement an ElementHost shows, and derives from no UIElement, so that code naming it still loads
 * where WPF does not run (Mono).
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
        private bool _isLive;
        private PlaySpeed _playSpeed;

        /// <summary>
        /// The archive's frame time when the clock was last set, the current time then, and the way it moves
        /// since: 1 forward, -1 backward, 0 paused.
        /// </summary>
        private DateTime _clockFrameTime = DateTime.MinValue;
        private DateTime _clockSetAt;
        private int _direction;

        private DateTime? _loopStart;
        private DateTime? _loopEnd;

        public PlaySpeed PlaySpeed
        {
            get { return _playSpeed; }
            set
            {
                SetClock(LastRenderedFrameTime, _direction);
                _playSpeed = value;
            }
        }

        /// <summary>
        /// DateTime.MinValue until a frame is shown.
        /// </summary>
        public DateTime LastRenderedFrameTime
        {
            get
            {
                if (_isLive)
                {
                    return DateTime.UtcNow;
                }
                if (!_isArchive)
                {
                    return _clockFrameTime;
                }

                // The speeds are 1, 2, 4 and 8 times, in the enumeration's order.
                long played = (DateTime.UtcNow - _clockSetAt).Ticks * _direction * (1 << (int)_playSpeed);
                DateTime time = _clockFrameTime.AddTicks(played);
                if (_loopStart.HasValue && _loopEnd > _loopStart)
                {
                    long length = (_loopEnd.Value - _loopStart.Value).Ticks;
                    time = _loopStart.Value.AddTicks(((time - _loopStart.Value).Ticks % length + length) % length);
                }
                return time;
            }
        }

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
            _isLive = true;
        }

        public void PlayArchive(DateTime startTime)
        {
            _isArchive = true;
            _isLive = false;
            SetClock(startTime, 1);
        }

        public void SetLoopRange(DateTime startTime, DateTime endTime)
        {
            SetClock(LastRenderedFrameTime, _direction);
            _loopStart = startTime;
            _loopEnd = endTime;
        }

        public void RemoveLoop()
        {
            SetClock(LastRenderedFrameTime, _direction);
            _loopStart = null;
            _loopEnd = null;
        }

        public void Seek(DateTime time)
        {
            SetClock(time, _direction);
        }

        public void Rewind()
        {
            SetClock(LastRenderedFrameTime, -1);
        }

        public void Pause()
        {
            SetClock(LastRenderedFrameTime, 0);
        }

        public void ResumePlaying()
        {
            SetClock(LastRenderedFrameTime, 1);
        }

        private void SetClock(DateTime frameTime, int direction)
        {
            _clockFrameTime = frameTime;
            _clockSetAt = DateTime.UtcNow;
            _direction = direction;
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
            SetClock(LastRenderedFrameTime, 0);
            _isArchive = false;
            _isLive = false;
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
