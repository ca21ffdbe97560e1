/*
 * Dialog for choosing a preset number, backed by a GotoPresetViewModel built from the caller's
 * video control view model.
 */
using LantedorPlugin.UI.ViewModels;
using System.Windows;

namespace LantedorPlugin.UI.Views
{
    /// <summary>
    /// Interaction logic for GotoPresetWindow.xaml
    /// </summary>
    public partial class GotoPresetWindow : Window
    {
        GotoPresetViewModel _viewModel;
        /// <summary>
        /// Outside callers must use the public constructor, which always creates the view model.
        /// </summary>
        private GotoPresetWindow() : base()
        {
            InitializeComponent(); 
        }

        public GotoPresetWindow(VideoControlViewModel videoControlViewModel) : this()
        {
            _viewModel = new GotoPresetViewModel(videoControlViewModel);
            DataContext = _viewModel;
        }

        void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.GotoPresetCommand.Execute(PresetNumber.Value);
            // Setting DialogResult closes a window opened with ShowDialog, which then returns
            // true.
            DialogResult = true;
        }
    }
}
