/*
 * Drives one camera's video pane. The constructor picks a live or replay strategy through Factory
 * from the camera's mode. PlayVideo checks the server login and hands playback to that strategy,
 * whose base completion step sets Initialized, IsConnectionProgress, IsVisible or ProgressMessage
 * here. CreateControl places a MediaPlayer inside an ElementHost in the control behind
 * VideoPictureBoxHandle, and the speed and pause methods act on that player. Most state changes
 * raise PropertyChanged for binding, while Initialized and PtzInitialized raise their own events
 * instead; Dispose stops and releases the player once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Integration;
using LantedorPlugin.Enums;
using System.Windows.Forms;
using Lantedor;
using Lantedor.Sdk;
using Lantedor.Sdk.Media;
using PlaySpeed = Lantedor.Sdk.Media.PlaySpeed;
using PluginSupport.ViewModels;
using LantedorPlugin.Models;
using LantedorPlugin.UI.ViewModels.VideoStrategies;
using LantedorVideo.UI.Commands;
using LantedorPlugin.UI.Commands;

namespace LantedorPlugin.UI.ViewModels
{
	public class VideoControlViewModel : NotifyPropertyChangedBase, IDisposable
	{
		private CameraModel _cameraModel;
		private int _videoWidth;
		private int _videoHeight;
		private bool _ptzInitialized;
		private bool _initialized;
		private bool _isVisible;
		private bool _isConnectionProgress;
		private MediaPlayer _pViewer;		
		private ElementHost _eHost;
		private ILantedorAPIWrapper _pAPIWrapper;
		private VideoStrategyBase _videoStrategy;
		private BackgroundWorker _replayVideoBackgroundWorker = new BackgroundWorker();
		/// <summary>
		/// Shown until a failed login or a failed start replaces it with "Not Connected." or
		/// "Failed To Connect".
		/// </summary>
		private string _progressMessage = "Connecting...";

        public VideoControlViewModel(CameraModel camera)
        {
            LantedorVideo.Log.Info("Start VideoControlViewModel.Constructor. CameraMode is {0}.", camera.Mode.ToString());
            // Created before Factory.Create because VideoStrategyBase copies APIWrapper in its
            // constructor; a wrapper assigned later through the setter does not reach the
            // strategy.
            _pAPIWrapper = new LantedorApiWrapper();
            _cameraModel = camera;
			LiveVideoCommands = new LiveVideoCameraCommands(this);
			LiveVideoContextCommands = new LiveVideoContextMenuCommands(this);
			ReplayVideoContextCommands = new ReplayVideoContextMenuComands(this);
	        // Factory returns null for modes it does not map, so PlayVideo needs a camera in a
	        // mapped mode.
	        _videoStrategy = Factory.Create(camera, this);
            
            LantedorVideo.Log.Info("Finish VideoControlViewModel.Constructor.");
        }

        #region Events
		public event EventHandler PtzInitializedEvent;
		public event EventHandler InitializedEvent;
		#endregion

		#region Properties
		public MediaPlayer PViewer
		{
			get
			{
				return this._pViewer;
			}

			set
			{
				this._pViewer = value;
			}
		}

		public ElementHost EHost
		{
			get
			{
				return this._eHost;
			}

			set
			{
				this._eHost = value;
			}
		}

		public IntPtr VideoPictureBoxHandle { get; set; }
		public PlayResult PlayResult { get; set; }

		public ILantedorAPIWrapper APIWrapper
		{
			get
			{
			    return _pAPIWrapper;
			}
			set
			{
			    _pAPIWrapper = value;
			}
		}

		/// <summary>
		/// 카메라 PTZ지원 여부
		/// </summary>
		public bool IsPtzEnabled
		{
			get
			{
				return _cameraModel.IsPtzEnabled;
			}
			set
			{
				// Writes through to the shared CameraModel and notifies only on a real change.
				if(_cameraModel.IsPtzEnabled != value)
				{
					_cameraModel.IsPtzEnabled = value;
					OnPropertyChanged("IsPtzEnabled");
				}
			}
		}

		public bool IsDisposed { get; set; }

		public CameraPtz PtzWrapper { get; set; }

		public LiveVideoCameraCommands LiveVideoCommands { get; set; }
		public LiveVideoContextMenuCommands LiveVideoContextCommands { get; set; }
		public ReplayVideoContextMenuComands ReplayVideoContextCommands { get; set; }

		public CameraModel CameraModel
		{
			get
			{
				return _cameraModel;
			}
		}

		public DisplayMode DisplayMode
		{
			get
			{
				return _cameraModel.Mode;
			}
		}

		public String DeviceId
		{
			get
			{
				return _cameraModel.DeviceId;
			}

			set
			{
				// Unlike the other setters, this notifies even when the value is unchanged; an
				// empty or whitespace id makes the strategy's completion step report "Failed To
				// Connect".
				_cameraModel.DeviceId = value;
				OnPropertyChanged("DeviceId");
			}
		}

		/// <summary>
		/// 출력되는 비디오 PictureBox의 넓이.
		/// </summary>
		public int VideoWidth
		{
			get 
			{
				return _videoWidth;
			}
			set
			{
				if(_videoWidth != value)
				{
					_videoWidth = value;
					OnPropertyChanged("VideoWidth");
				}
			}
		}

		/// <summary>
		/// 출력되는 비디오 PictureBox의 높이.
		/// </summary>
		public int VideoHeight
		{
			get
			{
				return _videoHeight;
			}
			set
			{
				if(_videoHeight != value)
				{
					_videoHeight = value;
					OnPropertyChanged("VideoHeight");
				}
			}
		}

		/// <summary>
		/// PTZ Initialize 여부
		/// </summary>
		public bool PtzInitialized
		{
			get
			{
				return _ptzInitialized;
			}
			set
			{
				if(_ptzInitialized != value)
				{
					_ptzInitialized = value;

					// Only a false-to-true change raises PtzInitializedEvent; setting false or the
					// same value raises nothing, and no PropertyChanged is sent.
					if(_ptzInitialized)
					{
						OnPtzInitializedEvent(this, new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// 초기화 여부
		/// </summary>
		public bool Initialized
		{
			get
			{
				return _initialized;
			}
			set
			{
				if(_initialized != value)
				{
					_initialized = value;

					// Only the change to true raises InitializedEvent, on the thread that sets it;
					// VideoStrategyBase sets it in its completion step even when the start failed,
					// so handlers must check IsVisible or PlayResult.
					if(_initialized)
					{
						OnInitializedEvent(this, new EventArgs());
					}
				}
			}
		}

		public bool IsVisible
		{
			get
			{
				return _isVisible;
			}
			set
			{
				if(_isVisible != value)
				{
					_isVisible = value;
					OnPropertyChanged("IsVisible");
				}
			}
		}

		public string ProgressMessage
		{
			get
			{
				return _progressMessage;
			}
			set
			{
				if(_progressMessage != value)
				{
					_progressMessage = value;
					OnPropertyChanged("ProgressMessage");
				}
			}
		}

		public bool IsConnectionProgress
		{
			get
			{
				return _isConnectionProgress;
			}
			set
			{
				if(_isConnectionProgress != value)
				{
					_isConnectionProgress = value;
					OnPropertyChanged("IsConnectionProgress");
				}
			}
		}

		#endregion Properties

		#region Media Player functions

		/// <summary>
		/// Rewinds, then maps speed to a rate: values below -8 are clamped, so -16 gives 8X; -2, -4
		/// and -8 set 2X, 4X and 8X, and any other value, -3 included, leaves PlaySpeed as it was.
		/// Nothing happens before CreateControl has made a player.
		/// </summary>
		public void Reverse2X(int speed)
		{
			if (PViewer != null)
			{
				this.PViewer.Rewind();

				if(speed < -8)
				{
					speed = -8;
				}

				switch (speed)
				{
					case -2:
					PViewer.PlaySpeed = PlaySpeed.PlaySpeed2X;
					break;
					case -3:
					break;
					case -4:
					PViewer.PlaySpeed = PlaySpeed.PlaySpeed4X;
					break;
					case -8:
					PViewer.PlaySpeed = PlaySpeed.PlaySpeed8X;
					break;
				}
			}
		}

		public void Reverse1X()
		{
			if (PViewer != null)
			{
				// Direction is set first with Rewind, then the rate is reset to the default.
				PViewer.Rewind();				
				PViewer.PlaySpeed = PlaySpeed.DefaultSpeed;				
			}						
		}

		public void Pause()
		{
			if (PViewer != null)
			{
				PViewer.Pause();
			}
		}
		
		public void Resume()
		{
			if (PViewer != null)
			{
				PViewer.ResumePlaying();
			}			
		}

		public void Forward1X()
		{
			if (PViewer != null)
			{
				PViewer.ResumePlaying();
				PViewer.PlaySpeed = PlaySpeed.DefaultSpeed;
			}			
		}

		/// <summary>
		/// Forward counterpart of Reverse2X: values above 8 become 8, then 2, 4 and 8 pick a rate
		/// and any other value keeps the current one.
		/// </summary>
		public void Forward2X(int speed)
		{
			if (PViewer != null)
			{
				PViewer.ResumePlaying();

				if(speed > 8)
				{
					speed = 8;
				}

				switch (speed)
				{
					case 2:
					PViewer.PlaySpeed = PlaySpeed.PlaySpeed2X;
					break;
					case 3:
					break;
					case 4:
					PViewer.PlaySpeed = PlaySpeed.PlaySpeed4X;
					break;
					case 8:
					PViewer.PlaySpeed = PlaySpeed.PlaySpeed8X;
					break;
				}
			}			
		}
		#endregion

		/// <summary>
		/// MediaPlayer Control Creation
		/// </summary>
		public void CreateControl()
		{
			// VideoPictureBoxHandle must be the handle of a Windows Forms control in this process;
			// PlayVideo stores it before the strategy starts.
			var videoPictureBox = Control.FromHandle(VideoPictureBoxHandle);
			// From another thread this re-enters itself synchronously on the control's owning
			// thread, since child controls must be created and added there.
			if(videoPictureBox.InvokeRequired)
			{
				videoPictureBox.Invoke(new ControlDelegate(CreateControl));
				return;
			}

			PViewer = new MediaPlayer();
			// The player is hosted through ElementHost and fills the picture box.
			EHost = new ElementHost{Enabled = false, Visible = true, Dock = DockStyle.Fill, Child = PViewer};
			videoPictureBox.Controls.Add(EHost);
		}

		/// <summary>
		/// 비디오 플레이어 Stop. Thread에 의한 Crash를 방지하기 위해, MediaPlayer의 Dispatcher를 이용하여 Control 제어
		/// </summary>
		public void StopMediaPlayer()
		{
			// Dispatcher.Invoke blocks until Stop has run on the player's own thread; PViewer must
			// be non-null.
			PViewer.Dispatcher.Invoke(new Action(() =>
			{
				PViewer.Stop();
			}));
		}

		/// <summary>
		/// Play video.
		/// </summary>
		public void PlayVideo(IntPtr handle)
		{
			LantedorVideo.Log.Info("Start VideoControlViewModel.PlayVideo(IntPtr handle). handle=" + handle.ToString());
			VideoPictureBoxHandle = handle;

			// The login check runs on the calling thread before any background work; only success
			// starts the strategy, whose Play returns at once and finishes on a BackgroundWorker.
			var result = _pAPIWrapper.TestLogin(_cameraModel.Server, false);
			if(result == ResultCode.ResultCode_Success)
			{
				_videoStrategy.Play();
			}
			else
			{
				// Set through the property, so the view is told the text changed.
				ProgressMessage = "Not Connected.";
			}
			LantedorVideo.Log.Info("Finish VideoControlViewModel.PlayVideo(IntPtr handle).");
		}

		public void Dispose()
		{
			LantedorVideo.Log.Info("Start VideoControlViewModel.Dispose() execution.");
			// The flag makes repeated Dispose calls do nothing.
			if(!IsDisposed)
			{
				IsDisposed = true;
				
				if(PViewer != null)
				{
					// The player is stopped on its dispatcher before the host and player are
					// released; EHost is non-null here because CreateControl sets both together.
					StopMediaPlayer();
					EHost.Dispose();
					PViewer.Dispose();
					// Cleared so that a strategy completing later does not release them again.
					PViewer = null;
				}

				if(_replayVideoBackgroundWorker != null)
				{
					_replayVideoBackgroundWorker.Dispose();
				}
			}
		}

		private void OnInitializedEvent(object sender, EventArgs e)
		{
			// The sender argument is ignored; handlers always receive this view model.
			if(InitializedEvent != null)
			{
				this.InitializedEvent(this, e);
			}
		}

		private void OnPtzInitializedEvent(object sender, EventArgs e)
		{
			if(PtzInitializedEvent != null)
			{
				this.PtzInitializedEvent(this, e);
			}
		}

		/// <summary>
		/// Lets CreateControl pass itself to Control.Invoke.
		/// </summary>
		private delegate void ControlDelegate();
	}

}
