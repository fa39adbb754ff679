/*
 * Builds the ReportOptionsDialogView control from its XAML markup.
 */
namespace MiroZa.UI.Views
{
    public partial class ReportOptionsDialogView
    {
        public ReportOptionsDialogView()
        {
            InitializeComponent();
        }
    }
}
