/*
 * Holds one invoices row as Dapper maps it by column name, with rowid read from SQLite's implicit
 * row id.
 */
using System;
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore.Cache.Models
{
    public class Invoice
    {
        public long rowid { get; set; }

        public long transaction_id { get; set; }

        public string invoice_number { get; set; }

        public InvoiceStatusType status { get; set; }

        public int invoice_index { get; set; }

        public string business_validation_messages { get; set; }

        public string technical_validation_messages { get; set; }

        public DateTime issue_date { get; set; }

        public string original_invoice { get; set; }

        /// <summary>
        /// Not a column. GetCacheTransactions sets it to the owning transaction.
        /// </summary>
        public Transaction transaction { get; set; }
    }
}
