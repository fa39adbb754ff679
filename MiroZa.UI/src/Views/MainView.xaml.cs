/*
 * Builds the MainView control from its XAML markup.
 */
namespace MiroZa.UI.Views
{
    public partial class MainView
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
