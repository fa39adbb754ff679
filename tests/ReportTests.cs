/*
 * Feeds invoice statuses through a status report into a report viewer, then reads back the data
 * table and parameters the viewer holds. A helper nests the net and VAT amounts inside invoice
 * data, where the status reads them from. The test also checks that statuses without any data, or
 * without a single invoice, report zero amounts.
 */
using Microsoft.Reporting.WinForms;
using MiroZa.ProviderCore.Models;
using MiroZa.UI;
using MiroZa.UI.Models;
using MiroZa.UI.Reporting;
using Nav.Gov.Hu.OSA;
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace MiroZa.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Puts the amounts where the status looks for them: one InvoiceType under the invoice
        /// main, whose summary holds one normal summary.
        /// </summary>
        private static InvoiceStatus Status(string number, decimal net, decimal vat)
        {
            var data = new InvoiceData
            {
                invoiceMain = new InvoiceMainType
                {
                    Items = new object[]
                    {
                        new InvoiceType
                        {
                            invoiceSummary = new SummaryType
                            {
                                Items = new object[] { new SummaryNormalType { invoiceNetAmountHUF = net, invoiceVatAmountHUF = vat } }
                            }
                        }
                    }
                }
            };
            // Passes null business and technical validation results, so these statuses carry no
            // messages.
            return new InvoiceStatus(new Invoice(number, InvoiceStatusType.DONE, 0, null, null, new DateTime(2020, 4, 2), data));
        }

        [Fact]
        public void StatusReportFillsTheShippedReport()
        {
            RuntimeConfig.CompanyName = "Minta Kft.";
            var report = new StatusReport(new[] { Status("INV-1", 1000, 270), Status("INV-2", 1234567, 0) }, new DateTime(2020, 4, 1), new DateTime(2020, 4, 30))
            {
                // The test reads the bound data sources and parameters back through this same
                // viewer.
                ReportViewer = new ReportViewer()
            };

            // The viewer takes only the data set and parameters that Reporting/RDLC/InvoiceStatus.rdlc declares.
            report.SetReportPath();
            report.GenerateReport();

            // Single throws if the report bound no table under this name, or more than one.
            var rows = ((DataTable)report.ReportViewer.LocalReport.DataSources.Single(x => x.Name == "InvoiceStatuses").Value).Rows.Cast<DataRow>().ToList();
            Assert.Equal(new[] { "INV-1", "INV-2" }, rows.Select(x => x["InvoiceNumber"]));
            // Amounts come back as text grouped by thousands with a space, e.g. 1234567 gives "1
            // 234 567". Trim makes the check ignore any surrounding whitespace.
            Assert.Equal(new[] { "1 000", "1 234 567" }, rows.Select(x => ((string)x["NetAmount"]).Trim()));
            Assert.Equal("270", ((string)rows[0]["VatAmount"]).Trim());
            var parameters = report.ReportViewer.LocalReport.GetParameters();
            // The count must match the parameters the report definition declares.
            Assert.Equal(10, parameters.Count);
            Assert.Equal("Minta Kft.", parameters.Single(x => x.Name == "Company").Values[0]);
            // Checks only that the end date, in the current culture's short date format, appears
            // somewhere in the range text.
            Assert.Contains(new DateTime(2020, 4, 30).ToShortDateString(), parameters.Single(x => x.Name == "ReportDateRange").Values[0]);

            // Without original data, or with an invoice main that holds no single invoice (a batch), the amounts are 0.
            var bare = new InvoiceStatus(new Invoice("INV-3", InvoiceStatusType.DONE, 0));
            var batch = new InvoiceStatus(new Invoice("INV-4", InvoiceStatusType.DONE, 0, null, null, new DateTime(2020, 4, 3), new InvoiceData { invoiceMain = new InvoiceMainType() }));
            // The status amounts are doubles, though the summary holds decimals.
            Assert.Equal(new[] { 0.0, 0.0, 0.0, 0.0 }, new[] { bare.NetAmount, bare.VatAmount, batch.NetAmount, batch.VatAmount });
        }
    }
}
