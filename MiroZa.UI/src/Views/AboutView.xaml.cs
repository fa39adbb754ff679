/*
 * Builds the AboutView control from its XAML markup.
 */
namespace MiroZa.UI.Views
{
    public partial class AboutView
    {
        public AboutView()
        {
            InitializeComponent();
        }
    }
}
