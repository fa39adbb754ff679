/*
 * Builds the invoice status report. Each InvoiceStatus becomes a row of four preformatted strings
 * in a DataTable, which is bound as the InvoiceStatuses data source. Localized labels, the date
 * range, the creation date and the company name are passed as report parameters. ReportViewer must
 * be set before GenerateReport runs.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.Data;

namespace MiroZa.UI.Reporting
{
    public class StatusReport : Report
    {
        /// <summary>
        /// The statuses are enumerated once, inside GenerateReport; the two dates only feed the
        /// date range caption and do not filter the rows.
        /// </summary>
        IEnumerable<Models.InvoiceStatus> statuses;
        DateTime dateFrom;
        DateTime dateTo;

        public StatusReport(IEnumerable<Models.InvoiceStatus> statuses, DateTime dateFrom, DateTime dateTo)
        {
            this.statuses = statuses;
            this.dateFrom = dateFrom;
            this.dateTo = dateTo;
        }

        public override string ReportFileName => "InvoiceStatus.rdlc";

        public override void GenerateReport()
        {
            DataTable data = new DataTable();

            // Every column is a string, so dates and amounts are formatted here and not by the
            // report.
            data.Columns.Add("InvoiceNumber", typeof(string));
            data.Columns.Add("IssueDate", typeof(string));
            data.Columns.Add("NetAmount", typeof(string));
            data.Columns.Add("VatAmount", typeof(string));

            foreach (var item in statuses)
            {
                DataRow row = data.NewRow();
                row[0] = item.InvoiceNumber;
                // The short date pattern of the current thread culture is applied when the row is
                // built.
                row[1] = item.IssueDate.ToShortDateString();
                // The '#' placeholders print no leading zeros, the spaces are literal characters
                // between digit groups, and '.##' rounds to at most two decimals; the trailing
                // space is output too.
                row[2] = item.NetAmount.ToString("### ### ### ### ###.## ");
                row[3] = item.VatAmount.ToString("### ### ### ### ###.## ");

                data.Rows.Add(row);
            }


            // The source name must match the dataset that the RDLC file expects, and the call adds
            // a source instead of replacing any existing one.
            ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("InvoiceStatuses", data));

            // Each name must match a parameter declared in InvoiceStatus.rdlc; both dates are
            // formatted with the current culture's short date pattern.
            ReportViewer.LocalReport.SetParameters(new[] {
                new ReportParameter("Title", Properties.Resources.report_tilte),
                new ReportParameter("ReportDateRange", String.Format(Properties.Resources.report_date_range, dateFrom.ToShortDateString(), dateTo.ToShortDateString())),
                new ReportParameter("ReportCreatedAt", String.Format(Properties.Resources.report_created_at, DateTime.Now.ToShortDateString())),
                new ReportParameter("InvoiceNumber", Properties.Resources.invoices_invoice_number),
                new ReportParameter("IssueDateH", Properties.Resources.query_issue_date),
                new ReportParameter("TransactionId", Properties.Resources.query_transaction_id),
                new ReportParameter("Status", Properties.Resources.query_status),
                new ReportParameter("Company", RuntimeConfig.CompanyName),
                new ReportParameter("NetAmount", Properties.Resources.invoices_net),
                new ReportParameter("VatAmount", Properties.Resources.invoices_vat),


            });
        }
    }
}
