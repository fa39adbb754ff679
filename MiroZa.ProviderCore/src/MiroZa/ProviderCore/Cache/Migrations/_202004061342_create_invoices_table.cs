/*
 * Defines the schema step for the invoices table. A unique index on invoice number plus
 * transaction id keeps one transaction from holding the same number twice. Down drops the index
 * before the table.
 */
namespace MiroZa.ProviderCore.Cache.Migrations
{
    class _202004061342_create_invoices_table : IMigration
    {
        public string Up()
        {
            return @"CREATE TABLE invoices ( transaction_id INTEGER NOT NULL, invoice_number TEXT NOT NULL, status INTEGER DEFAULT 0, invoice_index INTEGER DEFAULT 0, business_validation_messages TEXT DEFAULT '', technical_validation_messages TEXT DEFAULT '',issue_date TEXT NOT NULL, original_invoice TEXT ); CREATE UNIQUE INDEX IF NOT EXISTS idx_transaction_invoice ON invoices (invoice_number, transaction_id);";
        } 

        public string Down()
        {
            return @"DROP INDEX IF EXISTS idx_transaction_invoice; DROP TABLE invoices;";
        }
    }
}
