/*
 * Contract for reports shown in a ReportViewer: a file name, a viewer, path setup and generation.
 */
using Microsoft.Reporting.WinForms;

namespace MiroZa.UI.Reporting
{
    public interface IReport
    {
        string ReportFileName { get; }

        ReportViewer ReportViewer { get; set; }

        void GenerateReport();

        void SetReportPath();
    }
}
