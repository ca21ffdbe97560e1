/*
 * Code-behind for a user control whose constructor only loads its markup; it adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace LantedorPlugin.UI.WpfControls
{
    /// <summary>
    /// Interaction logic for ProgressBullet.xaml
    /// </summary>
    public partial class ProgressBullet : UserControl
    {
        public ProgressBullet()
        {
            InitializeComponent();
        }
    }
}
