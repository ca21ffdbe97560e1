/*
 * Presses the mouse at given points of a 640 by 480 VideoPictureBox and records which PTZ moves
 * the box asks for through its commands. PressableBox reaches the protected OnMouseDown, and
 * RecordedCommands keeps each move's region in order and ignores stop and zoom. In live video,
 * edge presses move the camera; in replay, none do.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;
using LantedorPlugin.Enums;
using LantedorPlugin.Interfaces;
using LantedorPlugin.UI.WinFormControls;
using PluginSupport.Commands;
using Xunit;

namespace LantedorPlugin.Tests
{
    public class VideoPictureBoxTests
    {
        /// <summary>
        /// Subclassing is what lets the test call the protected OnMouseDown.
        /// </summary>
        private class PressableBox : VideoPictureBox
        {
            public void Press(int x, int y)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        private class RecordedCommands : ILiveVideoCameraCommands
        {
            public readonly List<PtzHoverRegion> Moves = new List<PtzHoverRegion>();

            public RecordedCommands()
            {
                // Each executed move command appends its region, so Moves keeps the order of the
                // presses.
                MoveCommand = new RelayCommand<PtzHoverRegion>(Moves.Add);
                StopMovingCommand = new RelayCommand(() => { });
                ZoomCommand = new RelayCommand<int>(delta => { });
            }

            public ICommand MoveCommand { get; private set; }
            public ICommand StopMovingCommand { get; private set; }
            public ICommand ZoomCommand { get; private set; }
        }

        /// <summary>
        /// The points come as flattened x, y pairs, so their count must be even.
        /// </summary>
        private static PtzHoverRegion[] Press(DisplayMode mode, params int[] points)
        {
            var commands = new RecordedCommands();
            using (var box = new PressableBox { Width = 640, Height = 480 })
            {
                box.Controls.Add(new Control { Width = 640, Height = 480 });
                box.InitializeCommands(commands);
                box.InitializeDisplayMode(mode, true);
                for (int i = 0; i < points.Length; i += 2)
                {
                    box.Press(points[i], points[i + 1]);
                }
            }
            // The list belongs to the commands object, so it can still be read after the box is
            // disposed.
            return commands.Moves.ToArray();
        }

        /// <summary>
        /// (320,20) is 20 px below the top edge, halfway across. (20,460) is 20 px from both the
        /// left and bottom edges. Three presses therefore give two moves.
        /// </summary>
        [Fact]
        public void AMouseDownInAnEdgeBandMovesThatWay()
        {
            // Tilt-up band, pan-left-tilt-down corner, and the centre, which moves nothing.
            Assert.Equal(new[] { PtzHoverRegion.TiltUp, PtzHoverRegion.PanLeftTiltDown },
                         Press(DisplayMode.LiveVideo, 320, 20, 20, 460, 320, 240));
            // Replay turns PTZ off.
            Assert.Empty(Press(DisplayMode.ReplayRecordedVideo, 320, 20));
        }
    }
}
