/*
 * Code-behind for a WPF window whose constructor only loads its XAML layout.
 */
using System.Windows;

namespace MiroZa.C2.Views
{
    public partial class UpdaterView : Window
    {
        public UpdaterView()
        {
            InitializeComponent();
        }
    }
}
