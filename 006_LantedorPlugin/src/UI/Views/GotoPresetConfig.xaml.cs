/*
 * Shows a preset number spinner and keeps a typed reference to its GotoPresetConfigViewModel,
 * refreshed whenever DataContext changes.
 */
using LantedorPlugin.UI.ViewModels;
using LantedorPlugin.UI.WpfControls;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LantedorPlugin.UI.Views
{
    /// <summary>
    /// Interaction logic for GotoPresetConfig.xaml
    /// </summary>
    public partial class GotoPresetConfig : UserControl
    {
        private GotoPresetConfigViewModel _viewModel;

        public GotoPresetConfig()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(GotoPresetConfigDataContextChanged);
        }

        void GotoPresetConfigDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The cast yields null when the new DataContext is not a GotoPresetConfigViewModel,
            // which clears the cached reference.
            _viewModel = this.DataContext as GotoPresetConfigViewModel;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a subscriber removed between the null check
            // and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
