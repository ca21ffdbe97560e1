using System;
using LantedorPlugin.UI.ViewModels;

namespace LantedorPlugin.UI.Views
{
    /// <summary>
    /// Class LiveVideoView.
    /// </summary>
    public partial class LiveVideoView : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LiveVideoView" /> class.
        /// </summary>
        public LiveVideoView(LiveVideoViewModel viewModel)
        {
            // The view model is set before InitializeComponent, so the inner VideoControlView
            // inherits it while being built and its DataContextChanged handler starts playback at
            // once.
            DataContext = viewModel;
            InitializeComponent();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // The inner video control is disposed first; it also disposes the view model it holds,
            // so the later Dispose call here reaches the same object a second time.
            if (videoControlView != null)
                videoControlView.Dispose();

            if(DataContext as IDisposable != null)
            (DataContext as IDisposable).Dispose();
        }

        #endregion Public Methods
    }
}
