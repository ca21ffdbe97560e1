/*
 * Hosts a video control view under two labels and ties its disposal to an optional
 * CameraConfigViewModel.
 */
using LantedorPlugin;
using LantedorPlugin.UI.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LantedorPlugin.UI.Views
{
    /// <summary>
    /// Interaction logic for CameraConfigView.xaml
    /// </summary>
    public partial class CameraConfigView : UserControl, IDisposable
    {
        public CameraConfigView() : base()
        {
            InitializeComponent();
        }

        public CameraConfigView(CameraConfigViewModel viewModel) : base()
        {
            // DataContext is set before InitializeComponent so the XAML bindings see the view
            // model from the start.
            this.DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Dispose the resources
        /// </summary>
        public void Dispose()
        {
            // The child video view is disposed before the view model; a DataContext of any other
            // type is left alone.
            if (this.videoControlView != null)
            {
                this.videoControlView.Dispose();
            }
            
            if (this.DataContext is CameraConfigViewModel)
            {
                (this.DataContext as CameraConfigViewModel).Dispose();
            }
        }
    }
}
