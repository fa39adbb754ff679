/*
 * Builds the ShellView control from its XAML markup.
 */
namespace MiroZa.UI.Views
{
    public partial class ShellView
    {
        public ShellView()
        {
            InitializeComponent();
        }
    }
}
