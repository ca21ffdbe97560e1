/*
 * Sends PTZ commands through CameraPtz to cameras that discovery finds on the test server, then
 * reads the camera entity back from the server's NVR to see what each command changed. It also
 * checks that a global number beyond the integer range survives a clone. Finally, it checks that
 * ReplayVideo plays a clip just created or a span inside a recording, and reports no replay where
 * nothing was recorded.
 */
using System;
using Lantedor.Sdk.Entities;
using Lantedor.Sdk.Media;
using LantedorPlugin.Enums;
using LantedorPlugin.Models;
using Xunit;

namespace LantedorPlugin.Tests
{
    public class CameraTests
    {
        [Fact]
        public void PtzCommandsReachTheCamera()
        {
            CameraModel carPark = TestServer.Camera("Car park");
            var ptz = new CameraPtz(carPark);
            // This is the same entity the PTZ commands act on, so its properties show each
            // command's effect.
            var camera = (Camera)carPark.Server.NVR.GetEntity(new Guid(carPark.DeviceId));

            Assert.True(ptz.GotoPreset(3));
            Assert.Equal(3, camera.CurrentPreset);
            // A refused preset leaves the camera at the last one it reached.
            Assert.False(ptz.GotoPreset(9)); // the camera has presets 1 to 8
            Assert.Equal(3, camera.CurrentPreset);

            Assert.True(ptz.StartMoving(PtzHoverRegion.PanLeftTiltUp));
            // PanLeftTiltUp gives a pan speed of -50 and a tilt speed of 50, so left is a negative
            // pan and up a positive tilt.
            Assert.Equal(new[] { -50, 50 }, new[] { camera.PanSpeed, camera.TiltSpeed });
            Assert.True(ptz.StopMoving());
            Assert.Equal(new[] { 0, 0 }, new[] { camera.PanSpeed, camera.TiltSpeed });

            // Zoom 1 gives a positive speed, 2 a negative one, and 0 stops the zoom.
            Assert.True(ptz.Zoom(1));
            Assert.True(camera.ZoomSpeed > 0);
            Assert.True(ptz.Zoom(2));
            Assert.True(camera.ZoomSpeed < 0);
            Assert.True(ptz.Zoom(0));
            Assert.Equal(0, camera.ZoomSpeed);

            // A fixed camera goes to no preset.
            Assert.False(new CameraPtz(TestServer.Camera("Entrance")).GotoPreset(1));

            // A camera whose server does not answer has no capabilities: nothing is sent.
            carPark.Server = ServerModel.Parse(TestServer.Xml(port: "5501"));
            // This CameraPtz is built after the server is moved to port 5501, so it sees the
            // server that does not answer.
            var notConnected = new CameraPtz(carPark);
            Assert.False(notConnected.StartMoving(PtzHoverRegion.PanLeft));
            Assert.False(notConnected.StopMoving());
            Assert.False(notConnected.Zoom(1));
        }

        [Fact]
        public void ACameraWithAGlobalNumberBeyondTheIntegerRangeClones()
        {
            CameraModel entrance = TestServer.Camera("Entrance");
            // 5,000,000,000 is larger than int.MaxValue (2,147,483,647), so the clone has to carry
            // it as a long.
            entrance.GlobalNumber = 5000000000;

            Assert.Equal(5000000000, entrance.Clone().GlobalNumber);
        }

        [Fact]
        public void ReplayFindsARecordedClip()
        {
            CameraModel entrance = TestServer.Camera("Entrance");
            var api = new LantedorApiWrapper();
            var player = new MediaPlayer();
            // The time is taken before the clip is made. A rendered frame between this time and
            // the end of replay then shows that the new clip played.
            DateTime now = DateTime.UtcNow;

            api.CreateVideoClip(entrance);
            // The span starts before the clip: replay starts where the clip does.
            Assert.Equal(PlayResult.PlayResult_Success, api.ReplayVideo(IntPtr.Zero, entrance, now.AddMinutes(-1), now.AddMinutes(1), player));
            Assert.InRange(player.LastRenderedFrameTime, now, DateTime.UtcNow);

            // The span starts inside the directory file's recording: replay starts at the span's start.
            var inside = new DateTime(2024, 1, 1, 8, 30, 0, DateTimeKind.Utc);
            Assert.Equal(PlayResult.PlayResult_Success, api.ReplayVideo(IntPtr.Zero, entrance, inside, inside.AddHours(1), player));
            Assert.InRange(player.LastRenderedFrameTime, inside, inside.AddSeconds(5));

            // The span from three to two hours ago holds no recording, so replay fails with
            // NoReplayVideo.
            Assert.Equal(PlayResult.PlayResult_NoReplayVideo, api.ReplayVideo(IntPtr.Zero, entrance, now.AddHours(-3), now.AddHours(-2), player));
        }
    }
}
