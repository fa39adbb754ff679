/*
 * Builds the InvoiceView control from its XAML markup.
 */
namespace MiroZa.UI.Views
{
    public partial class InvoiceView
    {
        public InvoiceView()
        {
            InitializeComponent();
        }
    }
}
