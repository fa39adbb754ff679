/*
 * Defines the schema step that creates the transactions table, whose created_at SQLite fills on
 * insert, and drops it again.
 */
namespace MiroZa.ProviderCore.Cache.Migrations
{
    class _202004061333_create_transactions_table : IMigration
    {
        public string Up()
        {
            return @"CREATE TABLE transactions ( ntca_id text NOT NULL, created_at DATETIME DEFAULT CURRENT_TIMESTAMP);";
        } 

        public string Down()
        {
            return @"DROP TABLE transactions;";
        }
    }
}
