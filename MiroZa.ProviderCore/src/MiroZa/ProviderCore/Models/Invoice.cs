using Nav.Gov.Hu.OSA;
using System;
using System.Linq;

namespace MiroZa.ProviderCore.Models
{
    /// <summary>
    /// A previously sent invoice.
    /// <list type="bullet">
    /// <item><description>Original result: the original invoice data the invoice was sent with.</description></item>
    /// </list>
    /// </summary>
    public class Invoice
    {
        /// <summary>
        /// Gets the invoice number. If its set, it comes from the
        /// <see cref="Invoice(ProcessingResultType)">constructor</see>,
        /// but can be set indepently as well.
        /// </summary>
        public string InvoiceNumber { get; set; }
        public InvoiceStatusType Status { get; set; }
        public int Index { get; set; }
        public BusinessValidationResultType[] BusinessValidationMessages { get; set; }
        public TechnicalValidationResultType[] TechnicalValidationMessages { get; set; }
        public DateTime IssueDate { get; set; }
        public InvoiceDataType OriginalResult { get; set; }

        /// <summary>
        /// Constructor using a result type.
        /// </summary>
        public Invoice(ProcessingResultType result)
        {
            // OriginalInvoice may be null here, so InvoiceNumber can come out null while the other
            // fields are still copied from the result.
            InvoiceNumber = result.OriginalInvoice?.invoiceNumber;
            Status = result.invoiceStatus;
            Index = result.index;
            BusinessValidationMessages = result.businessValidationMessages;
            TechnicalValidationMessages = result.technicalValidationMessages;
            // A result with no OriginalInvoice (or no issue date in it) leaves the date unset. The
            // date text is parsed with the current culture.
            IssueDate = result.OriginalInvoice?.invoiceIssueDate == null ? new DateTime() : DateTime.Parse(result.OriginalInvoice.invoiceIssueDate);
            OriginalResult = result.OriginalInvoice;
        }

        /// <summary>
        /// Constructor using explicit values.
        /// </summary>
        public Invoice(
            string invoiceNumber,
            InvoiceStatusType status,
            int index,
            BusinessValidationResultType[] businessValidationMessages,
            TechnicalValidationResultType[] technicalValidationMessages,
            DateTime issueDate,
            InvoiceData originalResult)
        {
            // Values are stored as given, with no null checks on the message arrays or the
            // original data.
            InvoiceNumber = invoiceNumber;
            Status = status;
            Index = index;
            BusinessValidationMessages = businessValidationMessages;
            TechnicalValidationMessages = technicalValidationMessages;
            IssueDate = issueDate;
            OriginalResult = originalResult;
        }

        /// <summary>
        /// Convenience overload of <see cref="Invoice(string, InvoiceStatusType, int, BusinessValidationResultType[], TechnicalValidationResultType[], DateTime, InvoiceData)"/>
        /// that only sets the basic properties.
        /// </summary>
        public Invoice(string invoiceNumber, InvoiceStatusType status, int index)
            : this(invoiceNumber, status, index, null, null, new DateTime(), null)
        {
        }
    }
}
