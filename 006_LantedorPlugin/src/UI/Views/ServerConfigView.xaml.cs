/*
 * Hosts a XAML-defined panel whose bindings read from a view model supplied as its data context,
 * and passes disposal on to that view model when asked.
 */
namespace LantedorPlugin.UI.Views
{
    using System;
    using System.Windows.Controls;
    using LantedorPlugin.UI.ViewModels;

    /// <summary>
    /// Code-behind class for ServerConfigView.xaml.
    /// </summary>
    public partial class ServerConfigView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the ServerConfigView class.
        /// </summary>
        public ServerConfigView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the ServerConfigView class with a view model.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public ServerConfigView(ServerConfigViewModel viewModel) : this()
        {
            // Runs after the chained parameterless constructor, so the XAML content already exists
            // when bindings start resolving against the view model.
            this.DataContext = viewModel;
            _passwordBox.Password = viewModel.Password;
        }

        private void PasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var viewModel = this.DataContext as ServerConfigViewModel;
            if (viewModel != null)
            {
                viewModel.Password = _passwordBox.Password;
            }
        }

        /// <summary>
        /// Disposes of the view and view model resources.
        /// </summary>
        public void Dispose()
        {
            // A null or non-disposable data context fails this test, so the call then does
            // nothing.
            if (this.DataContext is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }
    }
}
