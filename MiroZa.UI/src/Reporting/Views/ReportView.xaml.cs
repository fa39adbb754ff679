namespace MiroZa.UI.Reporting.Views
{
    public partial class ReportView
    {
        public ReportView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the viewer to the report, which fills it; the viewer then renders it.
        /// </summary>
        public IReport Report
        {
            set
            {
                value.ReportViewer = viewer;
                value.SetReportPath();
                value.GenerateReport();
                viewer.RefreshReport();
            }
        }
    }
}
