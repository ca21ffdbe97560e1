/*
 * Turns pan, tilt and zoom gestures from the video view into calls on the view model's PtzWrapper.
 * Each command is created on first access, and its handler queues the camera call onto the thread
 * pool, so the calling thread never waits on the camera. Move and StopMoving share the
 * _isCameraMoving flag. A move starts only when none is in progress, and a stop is sent only after
 * a move. Every worker checks again that the view model is not disposed before it touches the
 * wrapper.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Input;
using LantedorPlugin;
using LantedorPlugin.Enums;
using LantedorPlugin.UI.ViewModels;
using LantedorPlugin.Interfaces;
using PluginSupport.Commands;

namespace LantedorPlugin.UI.Commands
{
     public class LiveVideoCameraCommands : ILiveVideoCameraCommands
    {
        VideoControlViewModel _viewModel;
        RelayCommand<PtzHoverRegion> _moveCommand;
        RelayCommand _stopMovingCommand;
        RelayCommand<int> _zoomCommand;
        /// <summary>
        /// Set and cleared on the calling thread before the work is queued, so it tracks requested
        /// movement rather than confirmed camera state.
        /// </summary>
        bool _isCameraMoving;


        public LiveVideoCameraCommands(VideoControlViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public bool IsPtzEnabled
        {
            get { return _viewModel.IsPtzEnabled; }
        }


        public ICommand MoveCommand
        {
            get
            {
                if (_moveCommand == null)
                {
                    _moveCommand = new RelayCommand<PtzHoverRegion>(Move);
                }

                return _moveCommand;
            }
        }
        public ICommand StopMovingCommand
        {
            get
            {
                if (_stopMovingCommand == null)
                {
                    _stopMovingCommand = new RelayCommand(StopMoving);
                }

                return _stopMovingCommand;
            }
        }

        public ICommand ZoomCommand
        {
            get
            {
                if (_zoomCommand == null)
                {
                    _zoomCommand = new RelayCommand<int>(Zoom);
                }

                return _zoomCommand;
            }
        }

        public void Zoom(int value)
        {
            try
            {
                LantedorVideo.WriteToLog("LiveVideoCameraCommands Zoom", LogTypes.Debug);
                // The signed zoom duration in milliseconds travels as the work item state;
                // ZoomThread unboxes it.
                ThreadPool.QueueUserWorkItem(ZoomThread, value);

            }
            catch (Exception ex)
            {
                LantedorVideo.WriteToLog(ex);
            }
        } 

        void Move(PtzHoverRegion direction)
        {
            try
            {
                LantedorVideo.WriteToLog("LiveVideoCameraCommands Move _viewModel.IsDisposed=" + _viewModel.IsDisposed.ToString() + " IsPtEnabled=" + IsPtzEnabled.ToString() + " _isCameraMoving=" + _isCameraMoving.ToString(), LogTypes.Debug);
                // Repeated Move calls while already moving are ignored, so changing direction
                // needs a StopMoving first.
                if ((_viewModel.IsDisposed == false) && IsPtzEnabled == true && _isCameraMoving == false)
                {
                    _isCameraMoving = true;
                    ThreadPool.QueueUserWorkItem(MoveThread, direction);
                }
            }
            catch (Exception ex)
            {
                LantedorVideo.WriteToLog(ex);
            }
        }

        void StopMoving()
        {
            try
            {
                LantedorVideo.WriteToLog("LiveVideoCameraCommands StopMoving _viewModel.IsDisposed=" + _viewModel.IsDisposed.ToString() + " IsPtzEnabled=" + IsPtzEnabled.ToString() + " _isCameraMoving=" + _isCameraMoving.ToString(), LogTypes.Debug);
                // A stop is queued only if a move was started, so stop requests without a prior
                // move do nothing.
                if ((_viewModel.IsDisposed == false) && IsPtzEnabled == true && _isCameraMoving == true)
                {
                    _isCameraMoving = false;
                    ThreadPool.QueueUserWorkItem(StopMoveThread);
                }
            }
            catch (Exception ex)
            {
                LantedorVideo.WriteToLog(ex);
            }
        }

        void ZoomThread(object parameter)
        {
            if (_viewModel.IsDisposed == false)
            {
                int value = (int)parameter;

                //Zoom for the given number of milliseconds, at least 20, then stop.
                if (Math.Abs(value) < 20)
                {
                    // Magnitudes below 20 are raised to 20 and keep their sign, so 5 becomes 20
                    // and -7 becomes -20; 0 stays 0 because Math.Sign(0) is 0.
                    value = Math.Sign(value) * 20;
                }

                // A positive value queues StartUnzoom and a negative one queues StartZoom. This
                // worker then sleeps for the absolute value in milliseconds before queuing
                // StopZoom, so -300 runs Zoom(2) for about 300 ms and then Zoom(0).
                if (value > 0)
                {
                    ThreadPool.QueueUserWorkItem((o) => StartUnzoom(o));
                    System.Threading.Thread.Sleep(Math.Abs(value));
                    ThreadPool.QueueUserWorkItem(StopZoom);
                }
                else if (value < 0)
                {
                    ThreadPool.QueueUserWorkItem(StartZoom);
                    System.Threading.Thread.Sleep(Math.Abs(value));
                    ThreadPool.QueueUserWorkItem(StopZoom);
                }
                else
                {
                    // A zero value only stops zooming, on a dedicated thread rather than a pool
                    // thread.
                    Thread stopThread = new Thread(new ParameterizedThreadStart(StopZoom));
                    stopThread.Start();
                }
            }
        }

        /// <summary>
        /// StartZoom, StopZoom and StartUnzoom differ only in the value passed to PtzWrapper.Zoom
        /// (2, 0 and 1). An exception from the call goes to Trace, not the plugin log, and is
        /// swallowed, since one left unhandled on a pool thread ends the process.
        /// </summary>
        void StartZoom(Object o) {
            if (_viewModel.IsDisposed == false && _viewModel.PtzWrapper != null)
                try
                {
                    _viewModel.PtzWrapper.Zoom(2);
                }
                catch (Exception e)
                {
                    Trace.Write(e.Message);
                }
        }

        void StopZoom(Object o) {
            if (_viewModel.IsDisposed == false && _viewModel.PtzWrapper != null)
                try
                {
                    _viewModel.PtzWrapper.Zoom(0);
                }
                catch (Exception e)
                {
                    Trace.Write(e.Message);
                }
        }
        void StartUnzoom(Object o)
        {
            if (_viewModel.IsDisposed == false && _viewModel.PtzWrapper != null)
                try
                {
                    _viewModel.PtzWrapper.Zoom(1);
                }
                catch (Exception e)
                {
                    Trace.Write(e.Message);
                }
        }

        /// <summary>
        /// Runs on a pool thread, so the try/catch in Move covers only the queuing and not this
        /// call; an exception from the camera call is logged here, since one left unhandled on a
        /// pool thread ends the process.
        /// </summary>
        void MoveThread(object parameter)
        {
            if (_viewModel.IsDisposed == false && _viewModel.PtzWrapper != null)
            {
                PtzHoverRegion direction = (PtzHoverRegion)parameter;

                try
                {
                    _viewModel.PtzWrapper.StartMoving(direction);
                }
                catch (Exception ex)
                {
                    LantedorVideo.WriteToLog(ex);
                }
            }
        }

        /// <summary>
        /// When the view model is disposed or has no wrapper, the stop is dropped even though
        /// StopMoving has already cleared _isCameraMoving.
        /// </summary>
        void StopMoveThread(object o)
        {
            if (_viewModel.IsDisposed == false && _viewModel.PtzWrapper != null)
            {
                try
                {
                    _viewModel.PtzWrapper.StopMoving();
                }
                catch (Exception ex)
                {
                    LantedorVideo.WriteToLog(ex);
                }
            }
        }
    }
}
