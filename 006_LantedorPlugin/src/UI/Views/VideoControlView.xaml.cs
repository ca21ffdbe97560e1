/*
 * Hosts a WinForms picture box inside a WPF view, hands its native handle to a
 * VideoControlViewModel for playback, and keeps the view size, context menu and top-level window
 * title in step with that view model. Setting the DataContext to a VideoControlViewModel hooks its
 * events and starts playback. After that, its property changes and initialization events drive
 * resizing and menu setup. A WinForms timer started in the constructor keeps queuing title updates
 * on the dispatcher, and these read the view model's state. Dispose stops the timer first, then
 * releases the hosted controls and the view model, and disposes the picture box last.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using LantedorPlugin.Enums;
using LantedorPlugin.Models;
using LantedorPlugin.UI.ViewModels;
using LantedorPlugin.UI.WinFormControls;
using LantedorPlugin.Properties;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace LantedorPlugin.UI.Views
{
    /// <summary>
    /// Interaction logic for VideoControlView.xaml
    /// </summary>
    public partial class VideoControlView : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// DEFAULT_WIDTH and DEFAULT_HEIGHT set the aspect ratio the view is fitted to;
        /// MINIMUM_CONTROL_HEIGHT is the floor for the fitted height, STRING_SIZE is the buffer for
        /// reading the window caption, and WINDOW_TITLE_TIMER is the title timer interval in
        /// milliseconds.
        /// </summary>
        private const int MINIMUM_CONTROL_HEIGHT = 300,
                          DEFAULT_HEIGHT = 480,
                          DEFAULT_WIDTH = 600,
                          STRING_SIZE = 256,
                          WINDOW_TITLE_TIMER = 62;

        /// <summary>
        /// Sentinel compared with the last rendered frame time; a frame time equal to
        /// DateTime.MinValue leaves the time out of the title.
        /// </summary>
        private System.DateTime INVALID_DATE = DateTime.MinValue;
        /// <summary>
        /// Caption of the top-level window as first read, cached on the first title update so later
        /// updates append to the original text rather than to an already changed title.
        /// </summary>
        private string _startCaption;
        /// <summary>
        /// The hooked view model, kept apart from DataContext so its handlers can still be removed
        /// after DataContext changes or is cleared in Dispose.
        /// </summary>
        private VideoControlViewModel _viewModel;
        private Timer SetWindowTitleTimer;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoControlView" /> class.
        /// </summary>
        public VideoControlView()
        {
            LantedorVideo.Log.Info("Start VideoControlView.Constructor()");

            // Must run before FormatDemoLabels, which reads the hosted label controls that
            // InitializeComponent creates.
            InitializeComponent();

            // Fix OSL-17892 Cant close pop up view after playback exported clip in timeline view
            this.DataContextChanged += this.VideoControlView_DataContextChanged;

            FormatDemoLabels();

            // The title timer runs from construction until Dispose; each tick queues
            // SetParentWindowText, which copes with no view model being set yet.
            SetWindowTitleTimer = new Timer();
            SetWindowTitleTimer.Interval = WINDOW_TITLE_TIMER;
            SetWindowTitleTimer.Tick += SetWindowTitleTimerTick;
            SetWindowTitleTimer.Start();

            LantedorVideo.Log.Info("Finish VideoControlView.Constructor()");
        }

        #endregion Constructors

        #region Private EventHandlers

        /// <summary>
        /// Only a VideoHeight change triggers a refit; other property changes are ignored.
        /// </summary>
        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "VideoHeight")
                VideoPictureboxResize();
        }

        /// <summary>
        /// On load the view is refit only if a view model is set and reports non-zero video width
        /// and height; otherwise resizing waits for a VideoHeight change.
        /// </summary>
        private void VideoControlView_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsViewModelLoaded())
                this.VideoPictureboxResize();
        }

        /// <summary>
        /// Fits a 600x480 box into the current size, keeping its aspect ratio, by using the larger
        /// of the two default-to-available ratios as the scale. Example: a 1200x600 view gives 0.5
        /// and 0.8, and scale 0.8 yields 750x600. A 300x200 view gives 2 and 2.4, and scale 2.4
        /// yields 250x200, which the floors then raise to 375x300.
        /// </summary>
        private void VideoPictureboxResize()
        {
            // Invoke runs the fit synchronously on the view's UI thread, so the call also works
            // when PropertyChanged is raised on another thread.
            this.Dispatcher.Invoke(new Action(() =>
             {
                 // With no explicit size, Width or Height is NaN and would make the scale NaN, so
                 // the rendered size is copied in. Because SetVideoPictureboxSize also sets
                 // explicit values, later fits start from the last fitted size.
                 if (Double.IsNaN(this.Width) || Double.IsNaN(this.Height))
                 {
                     this.Width = this.ActualWidth;
                     this.Height = this.ActualHeight;
                 }
                 var containerViewSize = new System.Windows.Size(this.Width, this.Height);
                 var videoScale = DEFAULT_WIDTH / containerViewSize.Width;
                 if (DEFAULT_HEIGHT / containerViewSize.Height > videoScale)
                     videoScale = DEFAULT_HEIGHT / containerViewSize.Height;
                 // The int casts truncate toward zero.
                 var fitToZoomLevelSize = new System.Drawing.Size((int)(DEFAULT_WIDTH / videoScale), (int)(DEFAULT_HEIGHT / videoScale));
              
                 // Every branch applies the same floors: width at least 375 and height at least
                 // MINIMUM_CONTROL_HEIGHT.
                 switch (_viewModel.DisplayMode)
                 {
                   
                     case DisplayMode.RecordedVideoClip:
                         if (fitToZoomLevelSize.Width < 375)
                             fitToZoomLevelSize.Width = 375;

                         if (fitToZoomLevelSize.Height <= VideoControlView.MINIMUM_CONTROL_HEIGHT)
                             fitToZoomLevelSize.Height = VideoControlView.MINIMUM_CONTROL_HEIGHT;
                         break;

                     case DisplayMode.LiveVideo:
                         if (fitToZoomLevelSize.Width < 375)
                             fitToZoomLevelSize.Width = 375;

                         if (fitToZoomLevelSize.Height <= VideoControlView.MINIMUM_CONTROL_HEIGHT)
                             fitToZoomLevelSize.Height = VideoControlView.MINIMUM_CONTROL_HEIGHT;
                         break;
                     case DisplayMode.ReplayRecordedVideo:
                     default:
                         if (fitToZoomLevelSize.Width < 375)
                             fitToZoomLevelSize.Width = 375;

                         if (fitToZoomLevelSize.Height <= VideoControlView.MINIMUM_CONTROL_HEIGHT)
                             fitToZoomLevelSize.Height = VideoControlView.MINIMUM_CONTROL_HEIGHT;
                         break;
                 }
                 SetVideoPictureboxSize(fitToZoomLevelSize.Width, fitToZoomLevelSize.Height);
             }));
        }

        /// <summary>
        /// Sets the view to the fitted size and shrinks the WindowsFormsHost by the state border.
        /// The Left and Top thickness, doubled, stand for both sides. If the size is not larger
        /// than the doubled border, the host keeps its previous size rather than getting a negative
        /// one.
        /// </summary>
        private void SetVideoPictureboxSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;

            if (width > StateBoder.BorderThickness.Left*2)
                if (height > StateBoder.BorderThickness.Top*2)
                {
                    wfh.Width = width - StateBoder.BorderThickness.Left*2;
                    wfh.Height = height - StateBoder.BorderThickness.Top*2;
                }
        }

        private bool IsViewModelLoaded()
        {
            return _viewModel != null && _viewModel.VideoWidth != 0 && _viewModel.VideoHeight != 0;
        }

        /// <summary>
        /// AutoSize is turned off so the 34-point font does not change the sizes of the hosted
        /// trial labels.
        /// </summary>
        private void FormatDemoLabels()
        {
            // Trial Mode
            (TrialLabelTop.Child as System.Windows.Forms.Label).Font = new Font("Arial", 34);
            (TrialLabelTop.Child as System.Windows.Forms.Label).AutoSize = false;

            (TrialLabelBottom.Child as System.Windows.Forms.Label).Font = new Font("Arial", 34);
            (TrialLabelBottom.Child as System.Windows.Forms.Label).AutoSize = false;
        }

        /// <summary>
        /// Any DataContext that is not a VideoControlViewModel is ignored, including null. Because
        /// of this, clearing DataContext in Dispose does not enter this branch.
        /// </summary>
        private void VideoControlView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is VideoControlViewModel)
            {
                LantedorVideo.Log.Info("Start VideoControlView.VideoControlView_DataContextChanged. DataContext is VideoControlViewModel.");

                // A previous view model is unhooked, so its events no longer reach this view.
                if (_viewModel != null)
                {
                    _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
                    _viewModel.InitializedEvent -= ViewModel_InitializedEvent;
                    _viewModel.PtzInitializedEvent -= ViewModel_PtzInitializedEvent;
                }
                _viewModel = DataContext as VideoControlViewModel;
                _viewModel.PropertyChanged += _viewModel_PropertyChanged;
                _viewModel.InitializedEvent += ViewModel_InitializedEvent;
                _viewModel.PtzInitializedEvent += ViewModel_PtzInitializedEvent;
             
                // Commands go to the picture box before playback starts. PlayVideo receives the
                // picture box's native handle, and reading Handle makes the WinForms control
                // create it if needed.
                videoPictureBox.InitializeCommands(_viewModel.LiveVideoCommands);
                _viewModel.PlayVideo(videoPictureBox.Handle);

                LantedorVideo.Log.Info("Finish VideoControlView.VideoControlView_DataContextChanged. DataContext is VideoControlViewModel.");
            }
        }

        /// <summary>
        /// Live and configuration modes get the live context menu built from the camera model. That
        /// menu adds a preset entry only when the camera has PTZ enabled.
        /// </summary>
        private void ViewModel_PtzInitializedEvent(object sender, EventArgs e)
        {
            if (_viewModel.DisplayMode == DisplayMode.LiveVideo || _viewModel.DisplayMode == DisplayMode.Configuration)
            {
                videoPictureBox.ContextMenuStrip = new LiveVideoContextMenuStrip(_viewModel.LiveVideoContextCommands, (DataContext as VideoControlViewModel).CameraModel);
                videoPictureBox.InitializeDisplayMode(_viewModel.DisplayMode, _viewModel.IsPtzEnabled);
            }
        }

        private void ViewModel_InitializedEvent(object sender, EventArgs e)
        {
            // This event may arrive off the UI thread, so the WinForms control is updated through
            // Invoke. The recorded-video modes get the replay context menu here.
            if (IsActiveMenuDisplayMode())
                if(_viewModel.PViewer!=null)
                    videoPictureBox.Invoke(new MethodInvoker(() =>
                    {
                        // Each time the event fires, a new menu replaces the previous one.
                        videoPictureBox.ContextMenuStrip = new ReplayVideoContextMenuStrip(_viewModel.ReplayVideoContextCommands);
                        videoPictureBox.InitializeDisplayMode(_viewModel.DisplayMode, _viewModel.IsPtzEnabled);
                    }));
        }

        /// <summary>
        /// True only once the view model is initialized and in one of the three recorded-video
        /// modes. It selects the replay menu and decides whether the title may show a frame time.
        /// </summary>
        private bool IsActiveMenuDisplayMode()
        {
            return _viewModel.Initialized && (_viewModel.DisplayMode == DisplayMode.RecordedVideo || _viewModel.DisplayMode == DisplayMode.RecordedVideoClip || _viewModel.DisplayMode == DisplayMode.ReplayRecordedVideo);
        }

        #endregion Private EventHandlers

        #region IDisposable implementation

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            // The tick handler is removed and the timer stopped first, so no new title updates are
            // queued while controls are disposed. An update queued just before still runs, and
            // SetParentWindowText checks for that.
            SetWindowTitleTimer.Tick -= SetWindowTitleTimerTick;
            SetWindowTitleTimer.Stop();

            if (TrialLabelTop!=null)
            TrialLabelTop.Dispose();

            if (TrialLabelBottom != null)
            TrialLabelBottom.Dispose();

            if (wfh != null)
                wfh.Dispose();

            // Clearing DataContext makes the DataContextChanged handler do nothing, while
            // _viewModel still holds the reference needed for unhooking below.
            this.DataContext = null;

            // The view model is unhooked and disposed only once; when a parent has already
            // disposed it, or none was ever set, this step is skipped.
            if (_viewModel != null && !_viewModel.IsDisposed)
            {
                _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
                _viewModel.InitializedEvent -= ViewModel_InitializedEvent;
                _viewModel.PtzInitializedEvent -= ViewModel_PtzInitializedEvent;
                _viewModel.Dispose();
            }
            // The picture box is disposed last; a pending title update checks its IsDisposed flag.
            if (videoPictureBox!=null)
            videoPictureBox.Dispose();
        }

        #endregion IDisposable implementation

        #region Event Handlers

        /// <summary>
        /// Win32 calls used to climb from the picture box handle to the top-level window and to
        /// read and set its caption.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetParent(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern bool SetWindowText(IntPtr hWnd, string lpString);

        [DllImport("user32.dll")]
        private static extern int GetWindowText(int hWnd, StringBuilder text, int count);

        /// <summary>
        /// Runs on the UI thread through the dispatcher. It walks GetParent up to the outermost
        /// window and caches that window's caption once. It then writes the caption plus the camera
        /// name, and adds the last rendered frame time when a recorded-video mode is playing
        /// successfully.
        /// </summary>
        private void SetParentWindowText()
        {
            // Find the parent Window – i.e. the last parent before the IntPtr.Zero parent
            // Workaround for strange hanlder grouping
            IntPtr parent = IntPtr.Zero;

            // An update queued by a tick just before Dispose finds the picture box disposed.
            if (videoPictureBox.IsDisposed)
                return;

            // The walk repeats on each call and stops at the window whose GetParent returns zero.
            if (parent == IntPtr.Zero)
            {
                parent = videoPictureBox.Handle;
                while (GetParent(parent) != IntPtr.Zero)
                    parent = GetParent(parent);
            }

            if (_startCaption == null)
            {
                var startText = new StringBuilder(STRING_SIZE);
                // GetWindowText copies at most STRING_SIZE - 1 characters plus a terminator into
                // the builder.
                GetWindowText(parent.ToInt32(), startText, STRING_SIZE);
                _startCaption = startText.ToString();
            }

            var dataContext = this.DataContext as VideoControlViewModel;
            // In the initialized recorded-video modes, a viewer plus a successful play result
            // gives a title with the last frame time; otherwise the title shows only the camera
            // name.
            if (dataContext != null && IsActiveMenuDisplayMode())
            {
                if (!_viewModel.IsDisposed && _viewModel.PViewer != null && _viewModel.PlayResult == PlayResult.PlayResult_Success)
                {
                    string lastFrameText = null;
                    DateTime lastFrameTime = _viewModel.PViewer.LastRenderedFrameTime;
                    // The time is compared before it is made local, and uses the invariant culture
                    // so the title format does not depend on the user's locale.
                    if (lastFrameTime != INVALID_DATE)
                        lastFrameText = lastFrameTime.ToLocalTime().ToString(CultureInfo.InvariantCulture);

                    SetWindowText(parent, String.Format("{0} - [ {1} ] {2}", _startCaption, dataContext.CameraModel.Name, lastFrameText));
                }
                else
                    SetWindowText(parent, String.Format("{0} - [ {1} ]", _startCaption, dataContext.CameraModel.Name));
            }

            // Other modes, such as live and configuration, show only the camera name. A recorded
            // mode that is not yet initialized matches neither branch and leaves the title
            // unchanged.
            if (dataContext != null && _viewModel.DisplayMode != DisplayMode.RecordedVideo && _viewModel.DisplayMode != DisplayMode.RecordedVideoClip && _viewModel.DisplayMode != DisplayMode.ReplayRecordedVideo)
            {
                SetWindowText(parent, String.Format("{0} - [ {1} ]", _startCaption, dataContext.CameraModel.Name));
            }
        }

        /// <summary>
        /// BeginInvoke queues the update and returns at once, so the tick never waits for the title
        /// to be written.
        /// </summary>
        private void SetWindowTitleTimerTick(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(SetParentWindowText));
        }

        #endregion Event Handlers
    }
}
