/*
 * Base report that points a ReportViewer at a local RDLC file and leaves the file name and data
 * generation to subclasses.
 */
using Microsoft.Reporting.WinForms;
using System.IO;
using System.Reflection;

namespace MiroZa.UI.Reporting
{
    public abstract class Report : IReport
    {
        public abstract string ReportFileName { get; }

        public ReportViewer ReportViewer { get; set; }

        public Report()
        {
        }

        public virtual void SetReportPath()
        {
            ReportViewer.ProcessingMode = ProcessingMode.Local;
            // ReportViewer must already be assigned; for InvoiceStatus.rdlc the path becomes the
            // running assembly's folder, then Reporting, RDLC and InvoiceStatus.rdlc.
            ReportViewer.LocalReport.ReportPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Reporting", "RDLC", ReportFileName);
        }

        public abstract void GenerateReport();
    }
}
