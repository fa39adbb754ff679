/*
 * Builds the QueryView control from its XAML markup.
 */
namespace MiroZa.UI.Views
{
    public partial class QueryView
    {
        public QueryView()
        {
            InitializeComponent();
        }
    }
}
