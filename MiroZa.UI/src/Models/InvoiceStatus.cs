namespace MiroZa.UI.Models
{
    using Nav.Gov.Hu.OSA;
    using ProviderCore.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Describes the actual status of an Invoice
    /// </summary>
    public class InvoiceStatus
    {


        /// <summary>
        /// Compiles the list of current invoice statuses from the provided list of transactions
        /// </summary>
        public static List<InvoiceStatus> GetStatuses(IEnumerable<Transaction> transactions)
        {
            // Transactions with the id "UNKNOWN" are skipped entirely, with all their invoices.
            List<InvoiceStatus> results = new List<InvoiceStatus>();
            foreach (var transaction in transactions)
            {
                if (transaction.TransactionId != "UNKNOWN")
                {
                    foreach (var invoice in transaction.Invoices)
                    {
                        results.Add(new InvoiceStatus(invoice)
                        {
                            TransactionId = transaction.TransactionId,
                            OriginalInvoice = invoice.OriginalResult
                        });
                    }
                }
            }

            // Newest issue date first.
            return results.OrderByDescending(x => x.IssueDate).ToList();
        }


        /// <summary>
        /// Gets or sets the invoice number
        /// </summary>
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Gets or sets the transaction id, if known
        /// </summary>
        public string TransactionId { get; set; }

        /// <summary>
        /// Gets or sets the Status of the invoice
        /// </summary>
        public InvoiceStatusType Status { get; set; }

        /// <summary>
        /// Gets or sets the list of validation result messages
        /// </summary>
        public string ValidationMessages { get; set; }

        public DateTime IssueDate { get; set; }

        public InvoiceDataType OriginalInvoice { get; set; }

        public double NetAmount
        {
            get
            {
                var result = 0.0;
                // Only the first item of invoiceMain is read; no original data, or an invoice main
                // without a single InvoiceType (a batch), gives 0.
                var invoice = OriginalInvoice?.invoiceMain.Items?[0] as InvoiceType;
                var summary = invoice?.invoiceSummary.Items[0] as SummaryNormalType;
                // Summaries of other types give 0 rather than an amount.
                if (summary != null)
                {
                    result = (double)summary.invoiceNetAmountHUF;
                }
                return result;
            }
        }

        public double VatAmount
        {
            get
            {
                var result = 0.0;
                var invoice = OriginalInvoice?.invoiceMain.Items?[0] as InvoiceType;
                var summary = invoice?.invoiceSummary.Items[0] as SummaryNormalType;
                if (summary != null)
                {
                    result = (double)summary.invoiceVatAmountHUF;
                }
                return result;
            }
        }

        public InvoiceStatus(Invoice invoice)
        {
            this.InvoiceNumber = invoice.InvoiceNumber;
            this.Status = invoice.Status;
            this.ValidationMessages = "";

            this.IssueDate = invoice.IssueDate;
            if (invoice.BusinessValidationMessages?.Length > 0)
            {
                // Messages are joined with a comma and newline under a localized heading; the
                // business block comes before the technical one.
                var text = string.Join(",\n", invoice.BusinessValidationMessages.Select(x => x.message));
                this.ValidationMessages += Properties.Resources.query_business_messages + ":\n" + text;
            }
            if (invoice.TechnicalValidationMessages?.Length > 0)
            {
                var text = string.Join(",\n", invoice.TechnicalValidationMessages.Select(x => x.message));
                // No separator is added between the two blocks, so the technical heading follows
                // the last business message directly.
                this.ValidationMessages += Properties.Resources.query_tech_messages + ":\n" + text;
            }
            this.OriginalInvoice = invoice.OriginalResult;
        }
    }
}
