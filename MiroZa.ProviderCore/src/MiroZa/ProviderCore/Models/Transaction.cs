using Nav.Gov.Hu.OSA;
using System.Linq;

namespace MiroZa.ProviderCore.Models
{
    /// <summary>
    /// Class for convenience use of transactions
    /// </summary>
    public class Transaction
    {
        /// <summary>
        /// Gets if explicitly set, or parsed from the
        /// <see cref="Transaction.Transaction(ManageInvoiceResponse)">ManageInvoiceResponse</see>
        /// </summary>
        public string TransactionId { get; set; }

        /// <summary>
        /// The queried invoices.
        /// Can be explicitly set, or parsed from the 
        /// <see cref="Transaction.Transaction(ManageInvoiceResponse)">ManageInvoiceResponse</see>
        /// or the <see cref="Transaction.Transaction(string, QueryTransactionStatusResponse)">QueryTransactionStatusResponse</see>
        /// </summary>
        public Invoice[] Invoices { get; set; }

        /// <summary>
        /// Constructor for parsing a <see cref="QueryTransactionStatusResponse" />
        /// </summary>
        public Transaction(string transactionId, QueryTransactionStatusResponse response)
        {
            // Each processing result becomes one Invoice in the same order. A null
            // processingResults or processingResult throws before any invoice is built.
            var results = response.processingResults.processingResult;
            Invoices = new Invoice[results.Length];
            for (int i = 0; i < results.Length; i++)
            {
                Invoices[i] = new Invoice(results[i]);
            }
            // The id is taken from the caller, because this constructor reads it from nowhere in
            // the status response.
            TransactionId = transactionId;
        }

        /// <summary>
        /// Constructor with simple values
        /// </summary>
        public Transaction(string transactionId, Invoice[] invoices)
        {
            TransactionId = transactionId;
            Invoices = invoices;
        }

        /// <summary>
        /// Constructor for parsing a <see cref="ManageInvoiceResponse" />.
        /// </summary>
        public Transaction(ManageInvoiceResponse response)
        {
            // Each sent invoice starts as RECEIVED. Its index is its 1-based position in the
            // response, so the first invoice gets index 1, matching the index used by later status
            // results.
            TransactionId = response.transactionId;
            Invoices = response.Invoices
                            .Select((invoice, index)
                                => new Invoice(
                                invoice.invoiceNumber,
                                InvoiceStatusType.RECEIVED,
                                index + 1,
                                null, null,
                                System.DateTime.Parse(invoice.invoiceIssueDate),
                                invoice))
                            .ToArray();
        }
    }
}
