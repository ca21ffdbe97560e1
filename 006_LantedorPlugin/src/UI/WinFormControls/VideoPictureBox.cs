using Lantedor;
using LantedorPlugin.Enums;
using LantedorPlugin.Interfaces;
using LantedorPlugin.Objects;
using LantedorPlugin.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

namespace LantedorPlugin.UI.WinFormControls
{
    public class VideoPictureBox : PictureBox
    {
        /// <summary>
        /// Width in pixels of the edge bands that trigger pan or tilt; the corners become 50 by 50
        /// squares that move diagonally.
        /// </summary>
        private readonly int HOVER_MARGIN = 50;
        /// <summary>
        /// Starts in steering mode; IsZoomKeyPressed, the key handlers and MouseMove switch it as
        /// Ctrl or Alt is pressed or released.
        /// </summary>
        private ZoomMode _controlZoomMode = ZoomMode.Disabled;
        /// <summary>
        /// One cursor per region, filled once by LoadCursors; MouseDown compares against these
        /// exact objects to recover the direction.
        /// </summary>
        private Dictionary<PtzHoverRegion, Cursor> _cursors;
        /// <summary>
        /// Supplies the move, stop and zoom commands; null until InitializeCommands is called.
        /// </summary>
        private ILiveVideoCameraCommands _commands;

        public VideoPictureBox()
        {
        }

        public DisplayMode Mode { get; set; }
        /// <summary>
        /// Region under the pointer as of the last UpdateCursor call, reset to None outside live
        /// PTZ; MouseMove compares it before and after to detect a crossing.
        /// </summary>
        public PtzHoverRegion hoverRegion { get; set; }
        /// <summary>
        /// True from a press that started a move until a stop command is sent.
        /// </summary>
        public bool IsInMotion { get; set; }
        /// <summary>
        /// Null until InitializeDisplayMode runs; while it is null, UpdateCursor shows the wait
        /// cursor.
        /// </summary>
        public bool? IsPtzEnabled { get; set; }


        /// <summary>
        /// Bounds are inclusive on all four sides, so a point lying on an edge shared by two
        /// regions is inside both.
        /// </summary>
        public static bool PointIsInRegion(Point position, Rect regionBoundary)
        {
            var responseIsInRegion =
            (position.X < regionBoundary.Left || position.X > regionBoundary.Right ||
             position.Y < regionBoundary.Top || position.Y > regionBoundary.Bottom) ? false : true;

            return responseIsInRegion;
        }

        /// <summary>
        /// Stores the command source, turns on double buffering and loads the cursors, then sets
        /// the cursor for the pointer's current position.
        /// </summary>
        public void InitializeCommands(ILiveVideoCameraCommands commands)
        {
            LantedorVideo.Log.Info("VideoPictureBox InitializeCommands Start");

            //set style to reduce flickering 
            this.SetStyle(ControlStyles.AllPaintingInWmPaint
                        | ControlStyles.UserPaint
                        | ControlStyles.DoubleBuffer, true);

            _commands = commands;

            // Must come before any UpdateCursor call, which indexes _cursors for the directional
            // regions.
            LoadCursors();

            // Cursor.Position is in screen coordinates; PointToClient makes it relative to this
            // box, the frame the hover regions use. With IsPtzEnabled still null, the result is
            // the wait cursor.
            System.Drawing.Point p = this.PointToClient(Cursor.Position);
            Point mousePoint = new Point() { X = p.X, Y = p.Y };
            UpdateCursor(mousePoint);
            LantedorVideo.Log.Info("VideoPictureBox InitializeCommands Complete");
        }

        /// <summary>
        /// Recorded modes force PTZ off whatever is passed in. Handlers are attached only when PTZ
        /// stays on and the box has a child, because the hover regions are measured on Controls[0];
        /// each such call adds them again, so repeated calls attach them more than once.
        /// </summary>
        public void InitializeDisplayMode(DisplayMode mode, bool isPtzEnabled)
        {
            // Mode is read before it is assigned, so the Start entry shows the previous mode.
            LantedorVideo.Log.Info("VideoPictureBox InitializeDisplayMode Mode=" + Mode.ToString() +
                                   " isPtzEnabled=" + isPtzEnabled.ToString() + " Start");

            Mode = mode;
            IsPtzEnabled = isPtzEnabled;

            if (Mode == DisplayMode.RecordedVideo
                || Mode == DisplayMode.RecordedVideoClip
                || Mode == DisplayMode.ReplayRecordedVideo)
            {
                IsPtzEnabled = false;
            }

            // Value cannot throw here, because IsPtzEnabled was just assigned a non-null bool.
            if (IsPtzEnabled.Value && this.HasChildren)
            {
                KeyDown += VideoPictureBoxKeyDown;
                KeyUp += VideoPictureBoxKeyUp;
                MouseDown += VideoPictureBoxMouseDown;
                MouseUp += VideoPictureBoxMouseUp;
                MouseWheel += VideoPictureBoxMouseWheel;
                MouseMove += VideoPictureBoxMouseMove;
                LostFocus += VideoPictureBoxLostFocus;
            }

            // Refreshes the cursor so it matches the new mode at once, without waiting for a mouse
            // move.
            System.Drawing.Point p = this.PointToClient(Cursor.Position);
            Point mousePoint = new Point() { X = p.X, Y = p.Y };
            UpdateCursor(mousePoint);

            LantedorVideo.Log.Info("VideoPictureBox InitializeDisplayMode Mode=" + Mode.ToString() 
                        + " isPtzEnabled=" + isPtzEnabled.ToString() + " Complete");
        }

        /// <summary>
        /// Releases the base control first, then each loaded cursor; the None entry is null and is
        /// skipped, and system cursors such as Arrow are never in the dictionary. Errors are
        /// logged, not rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            LantedorVideo.Log.Info("VideoPictureBox Dispose Start");
            base.Dispose(disposing);
            try
            {
                if (_cursors != null)
                {
                    foreach (Cursor cur in _cursors.Values)
                    {
                        if (cur != null)
                            cur.Dispose();
                    }
                }

                LantedorVideo.Log.Info("VideoPictureBox Dispose Complete");
            }
            catch (Exception exc)
            {
                LantedorVideo.WriteToLog(exc);
            }
        }

        #region PTZ Handlers

        /// <summary>
        /// Stops any movement when focus leaves, so a drag interrupted by switching away does not
        /// leave the camera moving.
        /// </summary>
        private void VideoPictureBoxLostFocus(object sender, EventArgs e)
        {
            if (_commands != null && _commands.StopMovingCommand.CanExecute(null))
            {
                _commands.StopMovingCommand.Execute(null);
                IsInMotion = false;
            }
        }

        /// <summary>
        /// Focuses the box on every move so that zoom key presses reach it. In steering mode it
        /// recomputes the hover region, and if a move is running and the pointer has crossed into
        /// another region it sends a stop, so a new press is needed to move the new way. In zoom
        /// mode it leaves zoom only once no Ctrl or Alt key is held.
        /// </summary>
        private void VideoPictureBoxMouseMove(object sender, MouseEventArgs e)
        {
            SetVideoControlFocus();

            if (_controlZoomMode == ZoomMode.Disabled)
            {
                // Captured before UpdateCursor overwrites hoverRegion, so the two values can be
                // compared.
                PtzHoverRegion currentHoverRegion = hoverRegion;
                UpdateCursor(new Point(e.X, e.Y));

                if (IsInMotion && currentHoverRegion != hoverRegion)
                {
                    if (_commands.StopMovingCommand.CanExecute(null))
                    {
                        _commands.StopMovingCommand.Execute(null);
                        IsInMotion = false;
                    }
                }
            }
            else if (!IsZoomKeyPressed())
            {
                // IsZoomKeyPressed has already reset the mode to Disabled; Arrow holds only until
                // UpdateCursor picks the cursor for the pointer's position.
                this.Cursor = Cursors.Arrow;
                _controlZoomMode = ZoomMode.Disabled;
                System.Drawing.Point p = this.PointToClient(Cursor.Position);
                Point mousePoint = new Point() { X = p.X, Y = p.Y };
                UpdateCursor(mousePoint);
            }
        }

        private void VideoPictureBoxMouseWheel(object sender, MouseEventArgs e)
        {
            DoZooming(e.Delta);
        }

        /// <summary>
        /// Sends a stop on any button release whenever the command allows it, even if no move was
        /// started.
        /// </summary>
        private void VideoPictureBoxMouseUp(object sender, MouseEventArgs e)
        {
            if (_commands != null && _commands.StopMovingCommand.CanExecute(null))
            {
                _commands.StopMovingCommand.Execute(null);
                IsInMotion = false;
            }
        }

        /// <summary>
        /// Acts only in steering mode: it refreshes the cursor for the press point, then finds the
        /// direction by matching the cursor just assigned against the loaded directional cursors.
        /// If none matches, as in the central area where the cursor is Arrow, IsInMotion is reset
        /// and no command is sent; otherwise MoveCommand receives the region.
        /// </summary>
        private void VideoPictureBoxMouseDown(object sender, MouseEventArgs e)
        {
            if (_controlZoomMode == ZoomMode.Disabled)
            {
                IsInMotion = true;
                UpdateCursor(new Point(e.X, e.Y));
                PtzHoverRegion moveRegion = PtzHoverRegion.None;

                if (this.Cursor == _cursors[PtzHoverRegion.PanRight])
                {
                    moveRegion = PtzHoverRegion.PanRight;
                }
                else if (this.Cursor == _cursors[PtzHoverRegion.PanLeft])
                {
                    moveRegion = PtzHoverRegion.PanLeft;
                }
                else if (this.Cursor == _cursors[PtzHoverRegion.TiltUp])
                {
                    moveRegion = PtzHoverRegion.TiltUp;
                }
                else if (this.Cursor == _cursors[PtzHoverRegion.TiltDown])
                {
                    moveRegion = PtzHoverRegion.TiltDown;
                }
                else if (this.Cursor == _cursors[PtzHoverRegion.PanLeftTiltUp])
                {
                    moveRegion = PtzHoverRegion.PanLeftTiltUp;
                }
                else if (this.Cursor == _cursors[PtzHoverRegion.PanRightTiltUp])
                {
                    moveRegion = PtzHoverRegion.PanRightTiltUp;
                }
                else if (this.Cursor == _cursors[PtzHoverRegion.PanLeftTiltDown])
                {
                    moveRegion = PtzHoverRegion.PanLeftTiltDown;
                }
                else if (this.Cursor == _cursors[PtzHoverRegion.PanRightTiltDown])
                {
                    moveRegion = PtzHoverRegion.PanRightTiltDown;
                }
                else
                {
                    IsInMotion = false;
                }

                if (IsInMotion && _commands != null && _commands.MoveCommand.CanExecute(moveRegion))
                {
                    _commands.MoveCommand.Execute(moveRegion);
                }
            }
        }

        /// <summary>
        /// Once no Ctrl or Alt key is still held, restores the cursor for the pointer's position
        /// and leaves zoom mode; releasing one of two held modifiers keeps zoom on.
        /// </summary>
        private void VideoPictureBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (!IsZoomKeyPressed())
            {
                //change cursor
                System.Drawing.Point p = this.PointToClient(Cursor.Position);
                Point mousePoint = new Point() { X = p.X, Y = p.Y };
                UpdateCursor(mousePoint);

                _controlZoomMode = ZoomMode.Disabled;
            }
        }

        private void VideoPictureBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (IsPtzEnabled != null && IsPtzEnabled.Value && _controlZoomMode != ZoomMode.Enabled)
            {
                //change cursor
                if (IsZoomKeyPressed())
                {
                    this.Cursor = _cursors[PtzHoverRegion.Zoom];
                    _controlZoomMode = ZoomMode.Enabled;
                }
                else
                {
                    this.Cursor = _cursors[PtzHoverRegion.None];
                }
            }
            else if (IsPtzEnabled != null && IsPtzEnabled.Value && _controlZoomMode == ZoomMode.Enabled && IsZoomKeyPressed())
            {
                //zoom keys down and on a camera that has PTZ enabled
                if (e.KeyCode == Keys.I)
                {
                    DoZooming(1);
                }
                else if (e.KeyCode == Keys.O)
                {
                    DoZooming(-1);
                }
            }
        }

        #endregion PTZ Handlers

        /// <summary>
        /// True when either Ctrl or either Alt key is down, read from WPF keyboard state rather
        /// than from the event; it also sets _controlZoomMode to match, so each call can switch
        /// modes as a side effect.
        /// </summary>
        private bool IsZoomKeyPressed()
        {
            bool isZoomPressed = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightAlt);
            isZoomPressed |= System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl);
            isZoomPressed |= System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftAlt);
            isZoomPressed |= System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl);

            if (isZoomPressed == false)
            {
                _controlZoomMode = ZoomMode.Disabled;
            }
            else
            {
                _controlZoomMode = ZoomMode.Enabled;
            }

            return isZoomPressed;
        }

        /// <summary>
        /// Resets hoverRegion to None, then picks a cursor: the wait cursor while IsPtzEnabled is
        /// null; a directional cursor only for live video with PTZ on, a child present and the
        /// pointer in one of the eight edge regions; Arrow in every other case, including the
        /// central Zoom region.
        /// </summary>
        private void UpdateCursor(Point position)
        {
            hoverRegion = PtzHoverRegion.None;

            if (IsPtzEnabled == null)
            {
                this.Cursor = Cursors.WaitCursor;
            }
            else if (Mode == DisplayMode.LiveVideo)
            {
                if (IsPtzEnabled.Value && this.HasChildren)
                {
                    // Regions are sized from the first child control, while the position is
                    // relative to this box, so both are measured from (0,0) of this box.
                    hoverRegion = HoverRegion(position, this.Controls[0]);

                    switch (hoverRegion)
                    {
                        case PtzHoverRegion.TiltUp:
                        case PtzHoverRegion.TiltDown:
                        case PtzHoverRegion.PanRight:
                        case PtzHoverRegion.PanLeft:
                        case PtzHoverRegion.PanRightTiltUp:
                        case PtzHoverRegion.PanLeftTiltUp:
                        case PtzHoverRegion.PanRightTiltDown:
                        case PtzHoverRegion.PanLeftTiltDown:
                            this.Cursor = _cursors[hoverRegion];
                            break;
                        default:
                            this.Cursor = Cursors.Arrow;
                            break;
                    }
                }
                else
                {
                    this.Cursor = Cursors.Arrow;
                }
            }
            else
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Returns the first region found to contain the point while enumerating, or None if no
        /// region contains it.
        /// </summary>
        private PtzHoverRegion HoverRegion(Point position, Control control)
        {
            PtzHoverRegion region = PtzHoverRegion.None;
            var regions = Regions(control);

            foreach (var kvp in regions)
            {
                if (PointIsInRegion(position, kvp.Value))
                {
                    region = kvp.Key;
                    break;
                }
            }

            return region;
        }

        /// <summary>
        /// Splits the control into a 3 by 3 grid with 50-pixel outer bands. For a 400 by 300 child,
        /// TiltUp spans x 50 to 350 and y 0 to 50, PanRight spans x 350 to 400 and y 50 to 250, and
        /// PanRightTiltUp is the corner x 350 to 400, y 0 to 50. Zoom is the centre, x 50 to 350
        /// and y 50 to 250, so a pointer at (375, 20) falls in PanRightTiltUp.
        /// </summary>
        private Dictionary<PtzHoverRegion, Rect> Regions(Control control)
        {
            Dictionary<PtzHoverRegion, Rect> regions = new Dictionary<PtzHoverRegion, Rect>();

            double leftPos = 0;
            double hoverLeft = HOVER_MARGIN;
            double hoverRight = control.Width - HOVER_MARGIN;
            double rightPos = control.Width;

            double topPos = 0;
            double hoverTop = HOVER_MARGIN;
            double hoverBottom = control.Height - HOVER_MARGIN;
            double bottomPos = control.Height;

            regions.Add(PtzHoverRegion.TiltUp, new Rect(new Point(hoverLeft, topPos), new Point(hoverRight, hoverTop)));
            regions.Add(PtzHoverRegion.TiltDown, new Rect(new Point(hoverLeft, hoverBottom), new Point(hoverRight, bottomPos)));
            regions.Add(PtzHoverRegion.PanRight, new Rect(new Point(hoverRight, hoverTop), new Point(rightPos, hoverBottom)));
            regions.Add(PtzHoverRegion.PanLeft, new Rect(new Point(leftPos, hoverTop), new Point(hoverLeft, hoverBottom)));

            regions.Add(PtzHoverRegion.PanLeftTiltUp, new Rect(new Point(leftPos, topPos), new Point(hoverLeft, hoverTop)));
            regions.Add(PtzHoverRegion.PanRightTiltUp, new Rect(new Point(hoverRight, topPos), new Point(rightPos, hoverTop)));
            regions.Add(PtzHoverRegion.PanLeftTiltDown, new Rect(new Point(leftPos, hoverBottom), new Point(hoverLeft, bottomPos)));
            regions.Add(PtzHoverRegion.PanRightTiltDown, new Rect(new Point(hoverRight, hoverBottom), new Point(rightPos, bottomPos)));
            regions.Add(PtzHoverRegion.Zoom, new Rect(new Point(hoverLeft, hoverTop), new Point(hoverRight, hoverBottom)));

            return regions;
        }

        /// <summary>
        /// Focus lets this box receive the key events that drive zoom mode; while zoom mode is on,
        /// the zoom cursor is reapplied on each move, because MouseMove does not call UpdateCursor
        /// in that mode.
        /// </summary>
        private void SetVideoControlFocus()
        {
            this.Focus();

            if (_controlZoomMode == ZoomMode.Enabled)
            {
                this.Cursor = _cursors[PtzHoverRegion.Zoom];
            }
        }

        /// <summary>
        /// Builds the dictionary only on the first call, so later calls reuse the same cursor
        /// objects. None maps to null, which KeyDown may assign and Dispose skips.
        /// </summary>
        private void LoadCursors()
        {
            if (_cursors == null)
            {
                _cursors = new Dictionary<PtzHoverRegion, Cursor>();
                _cursors.Add(PtzHoverRegion.None, null);
                _cursors.Add(PtzHoverRegion.PanLeft, CursorHelper.Load(Resources.arrowLeft));
                _cursors.Add(PtzHoverRegion.PanRight, CursorHelper.Load(Resources.arrowRight));
                _cursors.Add(PtzHoverRegion.TiltDown, CursorHelper.Load(Resources.arrowDown));
                _cursors.Add(PtzHoverRegion.TiltUp, CursorHelper.Load(Resources.arrowUp));
                _cursors.Add(PtzHoverRegion.PanLeftTiltUp, CursorHelper.Load(Resources.arrowLeftUp));
                _cursors.Add(PtzHoverRegion.PanRightTiltUp, CursorHelper.Load(Resources.arrowRightUp));
                _cursors.Add(PtzHoverRegion.PanLeftTiltDown, CursorHelper.Load(Resources.arrowLeftDown));
                _cursors.Add(PtzHoverRegion.PanRightTiltDown, CursorHelper.Load(Resources.arrowRightDown));
                _cursors.Add(PtzHoverRegion.Zoom, CursorHelper.Load(Resources.zoom));
            }
        }

        private void DoZooming(int delta)
        {
            if (IsPtzEnabled != null && IsPtzEnabled.Value && _controlZoomMode == ZoomMode.Enabled)
            {
                if (_commands != null && _commands.ZoomCommand.CanExecute(delta))
                {
                    _commands.ZoomCommand.Execute(delta);
                }
            }
        }
    }
}
