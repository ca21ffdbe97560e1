using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using LantedorPlugin.UI.ViewModels;

namespace LantedorPlugin.UI.Views
{
    /// <summary>
    /// Interaction logic for ReplayVideoWindow.xaml
    /// </summary>
    public partial class ReplayVideoWindow
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplayVideoWindow" /> class.
        /// </summary>
        public ReplayVideoWindow(ReplayVideoViewModel viewModel)
        {
            LantedorVideo.Log.Info("ReplayVideoWindow constructor execution.");
            // The window wraps the replay view model in its own window view model, so the window's
            // DataContext differs from the one the inner view gets.
            var replayVideoWindowViewModel = new ReplayVideoWindowViewModel(viewModel);
            DataContext = replayVideoWindowViewModel;
            InitializeComponent();
        }

        #endregion Constructors

        /// <summary>
        /// Handles the Closed event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing the window is the only place shown that disposes the replay view, which in
            // turn stops the video control's timer and playback.
            if (replayVideoView != null)
                replayVideoView.Dispose();

            // This disposes the window's wrapper view model only when it implements IDisposable;
            // the inner replay model was already disposed by the view.
            if(DataContext as IDisposable != null)
            (DataContext as IDisposable).Dispose();
        }
    }
}
