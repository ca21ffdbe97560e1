/*
 * Stands in for the SDK's action manager: recording and PTZ commands sent to a camera. They change the stand-in
 * camera's state, so that later calls see them: a recording adds a recorded range, a PTZ command sets the
 * camera's preset, pan, tilt or zoom.
 */
using System;
using Lantedor.Sdk.Entities;

namespace Lantedor.Sdk
{
    public class ActionManager
    {
        private readonly Engine _engine;

        internal ActionManager(Engine engine)
        {
            _engine = engine;
        }

        /// <summary>
        /// Records from now for the given time, unless StopRecording ends it first.
        /// </summary>
        public void StartRecording(Guid cameraGuid, TimeSpan recordingDuration)
        {
            Camera camera = _engine.GetCamera(cameraGuid);
            DateTime now = DateTime.UtcNow;
            camera.OpenRecording = new DateTimeRange(now, now + recordingDuration);
            camera.RecordedRanges.Add(camera.OpenRecording);
        }

        /// <summary>
        /// Ends the recording started last the given time from now.
        /// </summary>
        public void StopRecording(Guid cameraGuid, TimeSpan delay)
        {
            Camera camera = _engine.GetCamera(cameraGuid);
            if (camera.OpenRecording != null)
            {
                camera.OpenRecording.EndTime = DateTime.UtcNow + delay;
                camera.OpenRecording = null;
            }
        }

        /// <summary>
        /// GoToPreset: arg1 is the preset. MovePanTilt: pan and tilt speeds. Stop: ends pan and tilt.
        /// Zoom: arg1 0 zooms in, 1 out, at speed arg2. StopZoom: ends the zoom.
        /// </summary>
        public void SendPtzCommand(Guid cameraGuid, PtzCommandType command, int arg1, int arg2)
        {
            Camera camera = _engine.GetCamera(cameraGuid);
            switch (command)
            {
                case PtzCommandType.GoToPreset:
                    camera.CurrentPreset = arg1;
                    break;
                case PtzCommandType.MovePanTilt:
                    camera.PanSpeed = arg1;
                    camera.TiltSpeed = arg2;
                    break;
                case PtzCommandType.Stop:
                    camera.PanSpeed = 0;
                    camera.TiltSpeed = 0;
                    break;
                case PtzCommandType.Zoom:
                    camera.ZoomSpeed = arg1 == 0 ? arg2 : -arg2;
                    break;
                case PtzCommandType.StopZoom:
                    camera.ZoomSpeed = 0;
                    break;
            }
        }
    }
}
