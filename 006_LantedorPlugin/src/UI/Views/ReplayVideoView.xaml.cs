using System;
using System.Windows;
using LantedorPlugin.UI.ViewModels;

namespace LantedorPlugin.UI.Views
{
    /// <summary>
    /// Class ReplayVideoView.
    /// </summary>
    public partial class ReplayVideoView : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplayVideoView" /> class.
        /// </summary>
        public ReplayVideoView()
        {
            LantedorVideo.Log.Info("ReplayVideoView.ReplayVideoView - constructor execution no ViewModel.");
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplayVideoView" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public ReplayVideoView(ReplayVideoViewModel viewModel)
        {
            LantedorVideo.Log.Info("ReplayVideoView.ReplayVideoView - constructor execution with ViewModel.");
            // DataContext is set before InitializeComponent so the inner VideoControlView receives
            // the view model through inheritance and begins playback during construction.
            DataContext = viewModel;
            InitializeComponent();
        }

        #endregion Constructors

        #region IDisposable implementation

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            // The inner control is released before the view model because it unhooks its handlers
            // from that model and disposes it when the model is not yet disposed.
            if (videoControlView != null)
                videoControlView.Dispose();

            LantedorVideo.Log.Info("ReplayVideoView.Dispose - dispose execution.");
            // Only a ReplayVideoViewModel is disposed here; the parameterless constructor leaves
            // DataContext unset, so the cast yields null and nothing is disposed.
            var viewModel = DataContext as ReplayVideoViewModel;
            if (viewModel != null)
                viewModel.Dispose();
        }

        #endregion IDisposable implementation
    }
}
