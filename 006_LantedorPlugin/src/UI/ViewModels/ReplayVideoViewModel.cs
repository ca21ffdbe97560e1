/*
 * Drives replay playback: it builds a VideoControlViewModel for the camera in replay mode and
 * exposes five commands that step the playback speed. The class keeps its own record of the
 * current speed in _currentSpeed; each command updates it, forwards the request to the video
 * control and then refreshes the tooltips so the 2X buttons name the speed their next press would
 * select. A replay starts either from a camera model or from a ReplayOffset, which becomes a begin
 * and end time ending now. Speed changes run under one lock so the speed field and tooltips change
 * together.
 */
using System;
using LantedorPlugin.Models;
using LantedorPlugin.Enums;
using PluginSupport.ViewModels;
using PluginSupport.Commands;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;

namespace LantedorPlugin.UI.ViewModels
{
    //This class support all replay control and Replay Video Control XMAL.
    public class ReplayVideoViewModel : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Held by every speed command so that choosing the next speed, calling the video control
        /// and setting the tooltips happen as one step.
        /// </summary>
        private object _lock = new object();
        private VideoControlViewModel _videoControlViewModel = null;

        private string _f1XToolTip;
        private string _f2XToolTip;
        private string _r1XToolTip;
        private string _r2XToolTip;
        private string _pauseToolTip;

        /// <summary>
        /// Mirrors the speed last requested here; it is not read back from the video control. It
        /// starts at Stop and becomes Forward1X once the video control reports a device id.
        /// </summary>
        private PlaySpeed _currentSpeed;

        private RelayCommand _reverse2XCommand;
        private RelayCommand _reverse1XCommand;
        private RelayCommand _pauseCommand;
        private RelayCommand _forward1XCommand;
        private RelayCommand _forward2XCommand;

        /// <summary>
        /// Replays using whatever ReplayBeginTime and ReplayEndTime the given camera already holds;
        /// this camera object itself is switched to replay mode.
        /// </summary>
        public ReplayVideoViewModel(CameraModel camera)
        {
            //Initializes the View model.
            Initialize(camera);          
        }

        /// <summary>
        /// Used when the replay is given as a span back from now rather than a camera with times
        /// already set.
        /// </summary>
        public ReplayVideoViewModel(ReplayOffset replayOffset)
        {
            // Initializes the View model.        
            Initialize(replayOffset);
        }

        /// <summary>
        /// Each command is created on first access and then reused, so bindings always receive the
        /// same instance.
        /// </summary>
        public ICommand Reverse2XCommand
        {
            get
            {
                if (_reverse2XCommand == null)
                {
                    _reverse2XCommand = new RelayCommand(() => Reverse2X());
                }
                return _reverse2XCommand;
            }
        }

        public ICommand Reverse1XCommand
        {
            get
            {
                if (_reverse1XCommand == null)
                {
                    _reverse1XCommand = new RelayCommand(() => Reverse1X());
                }
                return _reverse1XCommand;
            }
        }

        public ICommand PauseCommand
        {
            get
            {
                if (_pauseCommand == null)
                {
                    _pauseCommand = new RelayCommand(() => Pause());
                }
                return _pauseCommand;
            }
        }

        public ICommand Forward1XCommand
        {
            get
            {
                if (_forward1XCommand == null)
                {
                    _forward1XCommand = new RelayCommand(() => Forward1X());
                }
                return _forward1XCommand;
            }
        }

        public ICommand Forward2XCommand
        {
            get
            {
                if (_forward2XCommand == null)
                {
                    _forward2XCommand = new RelayCommand(() => Forward2X());
                }
                return _forward2XCommand;
            }
        }

        /// <summary>
        /// VideoControlViewModel property.
        /// </summary>
        public VideoControlViewModel VideoControlViewModel
        {
            get
            {
                return _videoControlViewModel;
            }
            set
            {
                if (_videoControlViewModel != value)
                {
                    _videoControlViewModel = value;
                    OnPropertyChanged("VideoControlViewModel");
                }
            }
        }

        /// <summary>
        ///  Tooltip for Forward 1X
        /// </summary>
        public string F1XToolTip
        {
            get
            {
                return _f1XToolTip;
            }
            set
            {
                // Only a changed value raises PropertyChanged, so SetToolTips can reassign all
                // five tooltips after every command without repeating unchanged notifications.
                if (_f1XToolTip != value)
                {
                    _f1XToolTip = value;
                    OnPropertyChanged("F1XToolTip");
                }
            }
        }

        /// <summary>
        /// Tooltip for Forward 2X
        /// </summary>
        public string F2XToolTip
        {
            get
            {
                return _f2XToolTip;
            }
            set
            {
                if (_f2XToolTip != value)
                {
                    _f2XToolTip = value;
                    OnPropertyChanged("F2XToolTip");
                }
            }
        }

        /// <summary>
        /// ToolTip for Reverse 1x.
        /// </summary>
        public string R1XToolTip
        {
            get
            {
                return _r1XToolTip;
            }
            set
            {
                if (_r1XToolTip != value)
                {
                    _r1XToolTip = value;
                    OnPropertyChanged("R1XToolTip");
                }
            }
        }

        /// <summary>
        /// Tooltip for Reverse 2X
        /// </summary>
        public string R2XToolTip
        {
            get
            {
                return _r2XToolTip;
            }
            set
            {
                if (_r2XToolTip != value)
                {
                    _r2XToolTip = value;
                    OnPropertyChanged("R2XToolTip");
                }
            }
        }

        /// <summary>
        /// Tooltip for Pause
        /// </summary>
        public string PauseToolTip
        {
            get
            {
                return _pauseToolTip;
            }
            set
            {
                if (_pauseToolTip != value)
                {
                    _pauseToolTip = value;
                    OnPropertyChanged("PauseToolTip");
                }
            }
        }

        /// <summary>
        /// Dispose VideoControlViewModel.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Initializes View model.
        /// </summary>
        /// <param name="replayOffset">The Replay offset.</param>
        private void Initialize(ReplayOffset replayOffset)
        {
            // Replay times and mode are set on the clone, not on replayOffset.Camera.
            CameraModel cameraModel = replayOffset.Camera.Clone();

            // The offset is taken as whole seconds and its sign is ignored. For an offset of
            // -3725: hours = 3725 / 3600 = 1, mins = 3725 / 60 - 60 = 62 - 60 = 2, secs = 3725 %
            // 60 = 5, giving a span of 1:02:05.
            int hours = Math.Abs(replayOffset.Offset) / 3600;
            int mins = (Math.Abs(replayOffset.Offset) / 60) - (hours * 60);
            int secs = Math.Abs(replayOffset.Offset) % 60;
            // DateTime.UtcNow is read twice, so end minus begin can exceed the offset by the ticks
            // between the two reads.
            DateTime replayBegin = DateTime.UtcNow - new TimeSpan(hours, mins, secs);
            DateTime replayEnd = DateTime.UtcNow;
            cameraModel.ReplayBeginTime = replayBegin;
            cameraModel.ReplayEndTime = replayEnd;

            this.Initialize(cameraModel);
        }

        /// <summary>
        /// Initializes View model.
        /// </summary>
        /// <param name="camera">The camera to replay.</param>
        private void Initialize(CameraModel camera)
        {
            LantedorVideo.Log.Info("ReplayVideoViewModel.Initialize - initialize ReplayVideoViewModel properties.");
                        
            // Set before the VideoControlViewModel is built, so the camera it receives already
            // carries the replay mode.
            camera.Mode = DisplayMode.ReplayRecordedVideo;
            this.VideoControlViewModel = new VideoControlViewModel(camera);
            // The handler watches DeviceId to learn when playback has begun.
            this.VideoControlViewModel.PropertyChanged += VideoControlViewModelPropertyChanged;
            _currentSpeed = PlaySpeed.Stop;

            SetToolTips();            
        }

        private void VideoControlViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty or whitespace DeviceId leaves the speed unchanged; a real one sets
            // Forward1X without refreshing the tooltips, which needs no refresh because the Stop
            // and Forward1X tooltip sets are identical.
            if (e.PropertyName == "DeviceId")
            {
                if (!String.IsNullOrWhiteSpace(VideoControlViewModel.DeviceId))
                {
                    LantedorVideo.Log.Info("ReplayVideoViewModel.VideoControlViewModelPropertyChanged - SessionID property changed, DeviceID=" + VideoControlViewModel.DeviceId);
                    _currentSpeed = PlaySpeed.Forward1X;
                }
            };
        }

        /// <summary>
        /// Reverse 2x or 4x or 8x
        /// </summary>
        private void Reverse2X()
        {
            lock (_lock)
            {
                SetNextReverse();
                // SetNextReverse has already moved the speed, so the video control receives the
                // integer value of the new PlaySpeed, not the previous one.
                VideoControlViewModel.Reverse2X((int)_currentSpeed);
                SetToolTips();
            }
        }

        /// <summary>
        /// Reverse 1x, currentSpeed will store speed  as Reverse1X
        /// </summary>
        private void Reverse1X()
        {
            lock (_lock)
            {
                // Reverse 1X has no cycle, so the speed is set directly.
                _currentSpeed = PlaySpeed.Reverse1X;
                VideoControlViewModel.Reverse1X();
                SetToolTips();
            }
        }

        /// <summary>
        /// Pause video.
        /// </summary>
        private void Pause()
        {
            lock (_lock)
            {
                // The control is paused before the speed is reset; repeated presses each leave the
                // state at Stop.
                VideoControlViewModel.Pause();

                _currentSpeed = PlaySpeed.Stop;
                SetToolTips();
            }
        }

        /// <summary>
        /// forward 1x, currentSpeed store the speed as Forward1X
        /// </summary>
        private void Forward1X()
        {
            lock (_lock)
            {
                _currentSpeed = PlaySpeed.Forward1X;
                VideoControlViewModel.Forward1X();
                SetToolTips();
            }
        }

        /// <summary>
        /// Forward 2x or 4x or 8x
        /// </summary>
        private void Forward2X()
        {
            lock (_lock)
            {
                SetNextForward();
                // As with Reverse2X, the control receives the speed SetNextForward has just
                // chosen.
                VideoControlViewModel.Forward2X((int)_currentSpeed);
                SetToolTips();
            }
        }

        /// <summary>
        /// Set next reverse speed.
        /// </summary>
        private void SetNextReverse()
        {
            // Repeated presses climb Reverse2X, Reverse4X, Reverse8X and then stay at Reverse8X;
            // from Stop, Reverse1X or any forward speed the cycle restarts at Reverse2X. For
            // example, from Forward4X one press gives Reverse2X and a second gives Reverse4X.
            switch (_currentSpeed)
            {
                case PlaySpeed.Reverse1X:
                case PlaySpeed.Stop:
                case PlaySpeed.Forward1X:
                case PlaySpeed.Forward2X:
                case PlaySpeed.Forward4X:
                case PlaySpeed.Forward8X:
                    _currentSpeed = PlaySpeed.Reverse2X;
                    break;
                case PlaySpeed.Reverse2X:
                    _currentSpeed = PlaySpeed.Reverse4X;
                    break;
                case PlaySpeed.Reverse4X:
                    _currentSpeed = PlaySpeed.Reverse8X;
                    break;
                // Reached by Reverse8X and by any PlaySpeed value not listed above; both end at
                // Reverse8X.
                default:
                    _currentSpeed = PlaySpeed.Reverse8X;
                    break;
            }
        }

        /// <summary>
        /// Set Next forward speed.
        /// </summary>
        private void SetNextForward()
        {
            // Forward counterpart of SetNextReverse: Forward2X, Forward4X, Forward8X, then held at
            // Forward8X; any reverse speed, Stop or Forward1X restarts at Forward2X.
            switch (_currentSpeed)
            {
                case PlaySpeed.Reverse8X:
                case PlaySpeed.Reverse4X:
                case PlaySpeed.Reverse2X:
                case PlaySpeed.Reverse1X:
                case PlaySpeed.Stop:
                case PlaySpeed.Forward1X:
                    _currentSpeed = PlaySpeed.Forward2X;
                    break;
                case PlaySpeed.Forward2X:
                    _currentSpeed = PlaySpeed.Forward4X;
                    break;
                case PlaySpeed.Forward4X:
                    _currentSpeed = PlaySpeed.Forward8X;
                    break;
                // Reached by Forward8X and by any unlisted PlaySpeed value; both end at Forward8X.
                default:
                    _currentSpeed = PlaySpeed.Forward8X;
                    break;
            }
        }

        /// <summary>
        /// Set tool tips.
        /// </summary>
        private void SetToolTips()
        {
            // Pause and the two 1X buttons get the same resource in every state; only the two 2X
            // tooltips vary.
            PauseToolTip = Properties.Resources.PAUSE_VIDEO;

            // The 2X tooltips track the speed the next press of that button selects: in Reverse2X
            // the reverse button gets MINUS_FOUR because its next press gives Reverse4X, while
            // Reverse4X and Reverse8X both show MINUS_EIGHT since the cycle holds at 8X. A
            // PlaySpeed value not listed here leaves the four tooltips as they were.
            switch (_currentSpeed)
            {
                case PlaySpeed.Reverse8X:
                    F1XToolTip = Properties.Resources.PLUS_ONE;
                    F2XToolTip = Properties.Resources.PLUS_TWO;
                    R1XToolTip = Properties.Resources.MINUS_ONE;
                    R2XToolTip = Properties.Resources.MINUS_EIGHT;
                    break;
                case PlaySpeed.Reverse4X:
                    F1XToolTip = Properties.Resources.PLUS_ONE;
                    F2XToolTip = Properties.Resources.PLUS_TWO;
                    R1XToolTip = Properties.Resources.MINUS_ONE;
                    R2XToolTip = Properties.Resources.MINUS_EIGHT;
                    break;
                case PlaySpeed.Reverse2X:
                    F1XToolTip = Properties.Resources.PLUS_ONE;
                    F2XToolTip = Properties.Resources.PLUS_TWO;
                    R1XToolTip = Properties.Resources.MINUS_ONE;
                    R2XToolTip = Properties.Resources.MINUS_FOUR;
                    break;
                case PlaySpeed.Reverse1X:
                    F1XToolTip = Properties.Resources.PLUS_ONE;
                    F2XToolTip = Properties.Resources.PLUS_TWO;
                    R1XToolTip = Properties.Resources.MINUS_ONE;
                    R2XToolTip = Properties.Resources.MINUS_TWO;
                    break;
                case PlaySpeed.Stop:
                    F1XToolTip = Properties.Resources.PLUS_ONE;
                    F2XToolTip = Properties.Resources.PLUS_TWO;
                    R1XToolTip = Properties.Resources.MINUS_ONE;
                    R2XToolTip = Properties.Resources.MINUS_TWO;
                    break;
                case PlaySpeed.Forward1X:
                    F1XToolTip = Properties.Resources.PLUS_ONE;
                    F2XToolTip = Properties.Resources.PLUS_TWO;
                    R1XToolTip = Properties.Resources.MINUS_ONE;
                    R2XToolTip = Properties.Resources.MINUS_TWO;
                    break;
                case PlaySpeed.Forward2X:
                    F1XToolTip = Properties.Resources.PLUS_ONE;
                    F2XToolTip = Properties.Resources.PLUS_FOUR;
                    R1XToolTip = Properties.Resources.MINUS_ONE;
                    R2XToolTip = Properties.Resources.MINUS_TWO;
                    break;
                case PlaySpeed.Forward4X:
                    F1XToolTip = Properties.Resources.PLUS_ONE;
                    F2XToolTip = Properties.Resources.PLUS_EIGHT;
                    R1XToolTip = Properties.Resources.MINUS_ONE;
                    R2XToolTip = Properties.Resources.MINUS_TWO;
                    break;
                case PlaySpeed.Forward8X:
                    F1XToolTip = Properties.Resources.PLUS_ONE;
                    F2XToolTip = Properties.Resources.PLUS_EIGHT;
                    R1XToolTip = Properties.Resources.MINUS_ONE;
                    R2XToolTip = Properties.Resources.MINUS_TWO;
                    break;
            }

        }
    }
}
