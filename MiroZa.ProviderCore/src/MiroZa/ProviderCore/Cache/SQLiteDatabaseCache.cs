/*
 * Stores transactions and their invoices in an SQLite file and reads them back. The constructor
 * creates the folder, opens one connection that the instance keeps, runs migrations on it and
 * loads the metadata file. Domain transactions are turned into row models, with validation
 * messages and the original invoice stored as JSON text, and then inserted. Reads join both
 * tables, regroup the rows per transaction and rebuild domain objects, letting the original
 * invoice bind only to invoice data model types. Status updates find an invoice by rowid, or by
 * transaction id and invoice number.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Dapper;
using MiroZa.ProviderCore.Cache.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MiroZa.ProviderCore.Cache
{
    public class SQLiteDatabaseCache : ICache, IDatabaseCache
    {
        /// <summary>
        /// Static, so one lock is shared by every instance of the cache.
        /// </summary>
        private static object transactionInsertLock = new object();

        private SQLiteConnection conn;
        public ICacheMetadata Metadata { get; private set; }

        /// <summary>
        /// The default paths are relative, so they resolve against the process's working directory.
        /// </summary>
        public SQLiteDatabaseCache(string cacheDb = ".\\cache\\cache.db", string metaFile = ".\\cache\\cache-meta.json")
        {
            if (!Directory.Exists(Path.GetDirectoryName(cacheDb)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(cacheDb));
            }

            conn = new SQLiteConnection($"Data Source={cacheDb};Version=3;Cache Size=8192;Page Size=2048");
            conn.Open();

            var migrationRunner = new MigrationRunner(conn);

            // Migrations run before any query, so the tables exist for every method below.
            migrationRunner.Migrate();

            Metadata = SQLiteCacheMetadata.Load(metaFile);
        }

        public void AddTransaction(Models.Transaction transaction)
        {
            long transactionId = 0;

            // Insert transaction when there is no other transaction in the same time
            lock (transactionInsertLock)
            {
                // Only ntca_id is given. SQLite fills created_at with its default.
                conn.Execute(
                    "INSERT INTO transactions (ntca_id) VALUES(@TransactionId);",
                    new
                    {
                        TransactionId = transaction.ntca_id
                    });

                // The insert and this read sit under one lock, so the rowid read belongs to this
                // insert and to no other insert made under the lock. It becomes the invoices'
                // transaction_id.
                transactionId = conn.LastInsertRowId;
            }


            // Each invoice is a separate statement outside any database transaction. If one fails,
            // for example on a repeated invoice number under the unique index, the transaction row
            // and the earlier invoices stay stored.
            foreach (var invoice in transaction.invoices)
            {
                conn.Execute(
                    "INSERT INTO invoices( transaction_id, invoice_number, status, invoice_index, business_validation_messages, technical_validation_messages, issue_date,original_invoice) VALUES ( @Id, @InvoiceNumber, @Status, @Index, @BusinessValidationMessages, @TechnicalValidationMessages, @IssueDate,@OriginalInvoice)",
                    new
                    {
                        Id = transactionId,
                        InvoiceNumber = invoice.invoice_number,
                        Status = (int)invoice.status,
                        Index = invoice.invoice_index,
                        BusinessValidationMessages = invoice.business_validation_messages,
                        TechnicalValidationMessages = invoice.technical_validation_messages,
                        IssueDate = invoice.issue_date,
                        OriginalInvoice = invoice.original_invoice
                    });
            }
        }

        public IEnumerable<Models.Transaction> GetCacheTransactions()
        {
            Dictionary<long, Models.Transaction> transactionDictionary = new Dictionary<long, Models.Transaction>();

            // The inner join leaves out transactions that have no invoices. Dapper splits each row
            // at the second rowid column: the part before it maps to Transaction and the rest to
            // Invoice.
            return conn.Query<Transaction, Invoice, Transaction>(
                        "SELECT transactions.rowid, transactions.*, invoices.rowid, invoices.* FROM transactions INNER JOIN invoices ON invoices.transaction_id = transactions.rowid;",
                        (transaction, invoice) =>
                        {

                            // Every row yields a new Transaction object, so the dictionary keeps
                            // the first one per rowid and collects the invoices on it. A
                            // transaction with two invoices gives two rows that both return the
                            // same entry, and Distinct then reduces them to one.
                            if (!transactionDictionary.TryGetValue(transaction.rowid, out var transactionEntry))
                            {
                                transactionEntry = transaction;
                                // Replaces the list from the constructor, so only joined invoices
                                // are collected.
                                transactionEntry.invoices = new List<Invoice>();
                                transactionDictionary.Add(transactionEntry.rowid, transactionEntry);
                            }

                            if (transactionEntry.invoices == null)
                            {
                                transactionEntry.invoices = new List<Invoice>();
                            }

                            transactionEntry.invoices.Add(invoice);
                            invoice.transaction = transactionEntry;

                            return transactionEntry;
                        },
                        splitOn: "rowid")
                .Distinct()
                .ToList();
        }

        public void AddTransaction(MiroZa.ProviderCore.Models.Transaction transaction)
        {
            // The original invoice is written with type names for every object, which
            // GetTransactions needs to rebuild its object-typed members.
            var newTransaction = new Models.Transaction()
            {
                ntca_id = transaction.TransactionId,
                invoices = transaction.Invoices.Select(x => new Models.Invoice()
                {
                    invoice_number = x.InvoiceNumber,
                    status = x.Status,
                    invoice_index = x.Index,
                    business_validation_messages = JsonConvert.SerializeObject(x.BusinessValidationMessages),
                    technical_validation_messages = JsonConvert.SerializeObject(x.TechnicalValidationMessages),
                    issue_date = x.IssueDate,
                    original_invoice = JsonConvert.SerializeObject(x.OriginalResult, new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.All
                    })
                }).ToList()
            };

            AddTransaction(newTransaction);
        }

        public void UpdateInvoiceStatus(Models.Invoice invoice, Nav.Gov.Hu.OSA.InvoiceStatusType newStatus)
        {
            // Only the status changes. The rowid must come from a row read by
            // GetCacheTransactions.
            conn.Execute("UPDATE invoices SET status=@NewStatus WHERE rowid = @Id;", new
            {
                Id = invoice.rowid,
                NewStatus = (int)newStatus
            });
        }

        public void UpdateInvoiceStatus(MiroZa.ProviderCore.Models.Transaction transaction, MiroZa.ProviderCore.Models.Invoice invoice, Nav.Gov.Hu.OSA.InvoiceStatusType newStatus)
        {
            // Every invoice with this number under any transaction carrying this ntca_id is
            // updated, and its validation messages are rewritten too.
            conn.Execute("UPDATE invoices SET status=@NewStatus, business_validation_messages=@Business, technical_validation_messages=@Technical WHERE rowid IN ( SELECT invoices.rowid FROM invoices INNER JOIN transactions ON transactions.rowid = invoices.transaction_id WHERE transactions.ntca_id=@TransactionId AND invoices.invoice_number=@InvoiceNumber);", new
            {
                NewStatus = newStatus,
                TransactionId = transaction.TransactionId,
                InvoiceNumber = invoice.InvoiceNumber,
                Business = JsonConvert.SerializeObject(invoice.BusinessValidationMessages),
                Technical = JsonConvert.SerializeObject(invoice.TechnicalValidationMessages)
            });
        }

        /// <summary>
        /// A null original_invoice stays null, and the validation message texts are parsed back
        /// into arrays.
        /// </summary>
        public IEnumerable<MiroZa.ProviderCore.Models.Transaction> GetTransactions()
        {
            // The original invoice's type names are bound only to the data model's own types.
            return GetCacheTransactions().Select(transaction => new MiroZa.ProviderCore.Models.Transaction(
            transaction.ntca_id, transaction.invoices.Select(invoice => new MiroZa.ProviderCore.Models.Invoice(invoice.invoice_number, invoice.status, invoice.invoice_index,
            JsonConvert.DeserializeObject<Nav.Gov.Hu.OSA.BusinessValidationResultType[]>(invoice.business_validation_messages),
            JsonConvert.DeserializeObject<Nav.Gov.Hu.OSA.TechnicalValidationResultType[]>(invoice.technical_validation_messages), invoice.issue_date,
            invoice.original_invoice != null ? JsonConvert.DeserializeObject<Nav.Gov.Hu.OSA.InvoiceData>(invoice.original_invoice, new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All,
                SerializationBinder = new InvoiceDataBinder()
            }) : null)).ToArray()));
        }

        /// <summary>
        /// Resolves only types of the invoice data model, and the object array that holds its
        /// choice elements; any other type name in the stored text throws.
        /// </summary>
        private class InvoiceDataBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The assembly name in the text is not used: lookup always happens in the invoice
                // data model's assembly, and object[] is matched by its full name System.Object[].
                var type = typeName == typeof(object[]).FullName ? typeof(object[]) : typeof(Nav.Gov.Hu.OSA.InvoiceData).Assembly.GetType(typeName);
                if (type == null || type != typeof(object[]) && type.Namespace != typeof(Nav.Gov.Hu.OSA.InvoiceData).Namespace)
                    throw new JsonSerializationException($"Type {typeName} is not part of the invoice data model.");
                return type;
            }
        }
    }
}
