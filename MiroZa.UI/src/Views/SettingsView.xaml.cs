/*
 * Builds the SettingsView control from its XAML markup.
 */
namespace MiroZa.UI.Views
{
    public partial class SettingsView
    {
        public SettingsView()
        {
            InitializeComponent();
        }
    }
}
