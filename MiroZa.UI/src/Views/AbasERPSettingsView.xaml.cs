/*
 * Builds the AbasERPSettingsView control from its XAML markup.
 */
namespace MiroZa.UI.Views
{
    public partial class AbasERPSettingsView
    {
        public AbasERPSettingsView()
        {
            InitializeComponent();
        }
    }
}
