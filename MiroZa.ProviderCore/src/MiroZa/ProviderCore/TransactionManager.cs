/*
 * Keeps a list of invoice transactions in step with the remote API reached through ApiFacade, and
 * sends new invoices, with an optional ICache holding state between runs. GetTransactions shares
 * one background sync among concurrent callers. The sync starts from the cached transactions and
 * last sync time, lists the transactions in the window up to now, and queries each one's status.
 * It then adds the new ones, refreshes invoices that are still unfinished, publishes the result in
 * Transactions and runs the post-sync hooks. GetInvoices uses Transactions to exclude invoice
 * numbers by status, and SendInvoices skips invoices already known before submitting the rest.
 */
using Nav.Gov.Hu.OSA;
using MiroZa.ProviderCore.Cache;
using MiroZa.ProviderCore.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MiroZa.ProviderCore.Api;
using MiroZa.ProviderCore.Hooks;

namespace MiroZa.ProviderCore
{
    public class TransactionManager
    {
        /// <summary>
        /// Guards the check-and-start of transactionTask, so two callers arriving together cannot
        /// both start a sync.
        /// </summary>
        private object transactionLock = new object();
        private ICache cache;
        private ApiFacade api;
        /// <summary>
        /// The latest sync task, kept so that callers arriving while it is in flight await the same
        /// result instead of starting another.
        /// </summary>
        private Task<Transaction[]> transactionTask;

        /// <summary>
        /// Assigned only near the end of a sync, so it stays null until the first sync gets that
        /// far; GetInvoices uses this to decide whether to sync first.
        /// </summary>
        public List<Transaction> Transactions { get; private set; }
        public IInvoiceDataSource Source { get; set; }

        /// <summary>
        /// Every cache read and write below is gated by this, so without a cache nothing is
        /// remembered between syncs and each sync starts from the fixed start time.
        /// </summary>
        private bool UseCache => cache != null;
        public ApiMode ApiMode { get; private set; }
        public string Username { get; private set; }
        public string Password { get; private set; }
        public string TaxNumber { get; private set; }
        public string SigningKey { get; private set; }
        public string ExchangeKey { get; private set; }
        public bool SyncUnfinishedTransactions { get; set; }
        public IPostSyncHook[] PostSyncHooks { get; private set; }

        public TransactionManager(
            string username,
            string password,
            string taxNumber,
            string signingKey,
            string exchangeKey,
            ICache cacheManager = null,
            ApiMode apiMode = ApiMode.Live,
            IInvoiceDataSource source = null,
            IPostSyncHook[] postSyncHooks = null
        )
        {
            cache = cacheManager;

            this.Username = username;
            this.Password = password;
            this.TaxNumber = taxNumber;
            this.SigningKey = signingKey;
            this.ExchangeKey = exchangeKey;
            // All API calls in this class go through this facade, built once from the credentials
            // and mode given here.
            this.api = new ApiFacade(Username, Password, TaxNumber, SigningKey, ExchangeKey, apiMode);

            Source = source;
            ApiMode = apiMode;
            // Refreshing unfinished invoices is on by default; turning it off skips the extra
            // status queries in each sync.
            SyncUnfinishedTransactions = true;
            PostSyncHooks = postSyncHooks;
        }

        public async Task<Transaction[]> GetTransactions()
        {
            lock (transactionLock)
            {
                // Task.Run over an async method returns a proxy task that reports
                // WaitingForActivation while the inner work is pending, so both states count as in
                // flight; a completed or faulted task is replaced, so a call after completion
                // starts a fresh sync.
                if (transactionTask?.Status != TaskStatus.Running)
                {
                    if(transactionTask?.Status != TaskStatus.WaitingForActivation)
                    {
                        transactionTask = Task.Run(GetTransactionsAsync);
                    }
                }
            }
            // Awaited outside the lock; every caller sharing the task gets the same array, and an
            // exception from the sync reaches each of them.
            return await transactionTask;
        }

        private async Task<Transaction[]> GetTransactionsAsync()
        {
            // Store the list of transactions
            List<Transaction> transactions = new List<Transaction>();
            DateTime sinceTime;
            if (UseCache)
            {
                // Resumes from where the last recorded window ended and starts from the cached
                // transactions, so only newer ones need to be fetched.
                sinceTime = cache.Metadata.LastSyncAt;
                transactions.AddRange(cache.GetTransactions());
            }
            else
            {
                sinceTime = new DateTime(2021, 1, 1);
            }
            // Captured once so the same instant bounds the query and is later stored as
            // LastSyncAt.
            DateTime toTime = DateTime.UtcNow;

            // Fetch all transactions and query the status of each of them.
            var navTransactions = (await api.GetTransactions(sinceTime, toTime))
                .Where(x =>x.originalRequestVersion == OriginalRequestVersionType.Item30)
                .ToArray();

            var navTransactionStatusResponses = new List<Task<QueryTransactionStatusResponse>>();
            foreach (TransactionType navTransaction in navTransactions)
            {
                // One status query per listed transaction, all running in parallel; a failing
                // query yields null instead of failing the batch.
                navTransactionStatusResponses.Add(Task.Run(async () =>
                {
                    try
                    {
                        var response = await api.GetStatus(navTransaction.transactionId);
                        Console.WriteLine("--RES " + response.transactionId);
                        return response; 
                    }
                    catch(Exception e)
                    {
                        return null;
                    }
                }));
            }
            QueryTransactionStatusResponse[] navTransactionStatusResults = null;
            try
            {
                navTransactionStatusResults = await Task.WhenAll(navTransactionStatusResponses);
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
            // Failed queries are dropped here, and the length check below relies on that: with 10
            // transactions listed and 9 answered, 9 results remain and LastSyncAt is not advanced.
            navTransactionStatusResults = navTransactionStatusResults
                .Where(x => x != null)
                .ToArray();

            var navTransactionsFetched = new List<Transaction>();


            // Create a transaction for each status that has an invoice number
            foreach (QueryTransactionStatusResponse status in navTransactionStatusResults.Where(status => 
                status.processingResults.processingResult.Select(processingResult =>
                    processingResult?.OriginalInvoice?.invoiceNumber == null
                ).Any(invoiceNullCheck => !invoiceNullCheck)
            ))
            {
                // Check if transaction was already fetched
                if (!transactions.Any(x => x.TransactionId == status.transactionId))
                {
                    // Reached only for statuses with at least one processing result that carries
                    // an invoice number, and only if no listed transaction has this id, so
                    // overlapping windows and cached entries don't produce duplicates.
                    Transaction transaction = new Transaction(status.transactionId, status);

                    navTransactionsFetched.Add(transaction);
                    if (UseCache)
                    {
                        cache.AddTransaction(transaction);  // Add to cache if it wasn't there
                    }
                }
            }

            if (UseCache && navTransactionStatusResults.Length == navTransactions.Length)
            {
                // The next sync starts where this one's query window ended, so it is recorded only
                // after the new transactions have been added to the cache, and not at all when a
                // status query failed, so that the next sync fetches that transaction again.
                cache.Metadata.LastSyncAt = toTime;
            }

            // New transactions are appended after the cached ones, so the list holds cache entries
            // first and then this fetch.
            transactions.AddRange(navTransactionsFetched);

            // Sync invoice statuses
            if (SyncUnfinishedTransactions)
            {
                // Works on the combined list, so cached transactions that are still pending get
                // refreshed too.
                transactions = await SyncInvoiceStatuses(transactions);
            }

            // Published before the hooks run, so a hook that reads Transactions sees this sync's
            // list.
            Transactions = transactions;

            // Execute post-sync hooks
            if (PostSyncHooks != null)
            {
                foreach (IPostSyncHook hook in PostSyncHooks)
                {
                    // Hooks run one after another in array order, and each receives the same List
                    // instance that Transactions now refers to.
                    hook.Callback(transactions);
                }
            }

            return transactions.ToArray();
        }

        /// <summary>
        /// Checks if invoices are in a non-finished state (RECEIVED, PROCESSING, SAVED)
        /// then fetch their status.
        /// </summary>
        private async Task<List<Transaction>> SyncInvoiceStatuses(IEnumerable<Transaction> transactions)
        {
            // A transaction counts as unfinished if any of its invoices is still RECEIVED,
            // PROCESSING or SAVED; the query is lazy and is enumerated by the foreach below.
            var unfinishedTransactions = transactions.Where(transaction =>
                transaction.Invoices.Any(invoice =>
                    invoice.Status == InvoiceStatusType.RECEIVED || invoice.Status == InvoiceStatusType.PROCESSING || invoice.Status == InvoiceStatusType.SAVED)
                );

            var responseTasks = new List<Task<QueryTransactionStatusResponse>>();
            foreach (Transaction transaction in unfinishedTransactions)
            {
                // These queries are not wrapped like the ones in the sync, so one failing query
                // makes the await below throw and ends the whole sync.
                responseTasks.Add(Task.Run(() => api.GetStatus(transaction.TransactionId)));
            }

            var responses = await Task.WhenAll(responseTasks);
            for (int i = 0; i < responses.Length; i++)
            {
                var response = responses[i];
                // Responses are matched back to their transaction by id, not by position in the
                // array.
                Transaction transaction = transactions.First(t => t.TransactionId == response.transactionId);
                // Processing result j is paired with Invoices[j] by index; messages, status and
                // cache are written only when the status differs.
                for (int j = 0; j < response.processingResults.processingResult.Length; j++)
                {
                    if(transaction.Invoices[j].Status != response.processingResults.processingResult[j].invoiceStatus)
                    {
                        transaction.Invoices[j].BusinessValidationMessages = response.processingResults.processingResult[j].businessValidationMessages;
                        transaction.Invoices[j].TechnicalValidationMessages = response.processingResults.processingResult[j].technicalValidationMessages;
                        transaction.Invoices[j].Status = response.processingResults.processingResult[j].invoiceStatus;

                        // Update the cache to match with the current values
                        if (UseCache)
                        {
                            cache.UpdateInvoiceStatus(transaction, transaction.Invoices[j], response.processingResults.processingResult[j].invoiceStatus);
                        }
                    }
                }
            }
            // Returns a new list holding the same Transaction objects, which were updated in place
            // above.
            return transactions.ToList();
        }

        public List<InvoiceData> GetInvoices(FilterOptions filter = FilterOptions.SyncTransactions | FilterOptions.Default)
        {
            if(Transactions == null)
            {
                // Blocks until an initial sync completes, so the filters below have transactions
                // to work with.
                GetTransactions().GetAwaiter().GetResult();
            }
            if(Source == null)
            {
                throw new InvalidOperationException("The underlying datasource is undefined.");
            }
            // None skips all filtering, and null is handed to the source in place of an exclusion
            // list.
            if(filter == FilterOptions.None)
            {
                return Source.GetInvoices(null);
            }
            // The default filter includes this flag, so the list is refreshed, blocking, before
            // filtering.
            if (filter.HasFlag(FilterOptions.SyncTransactions))
            {
                GetTransactions().GetAwaiter().GetResult();
            }

            // Invoice numbers to exclude, possibly with repeats; Default alone removes DONE and
            // the three pending statuses, while ABORTED invoices are removed only with
            // RemoveAborted.
            List<string> skippedInvoices = new List<string>();
            if(Transactions != null)
            {
                if(filter.HasFlag(FilterOptions.RemoveSucessful) || filter.HasFlag(FilterOptions.Default))
                {
                    skippedInvoices.AddRange(
                        Transactions
                        .Select(x => x.Invoices.Where(y => y.Status == InvoiceStatusType.DONE).Select(y => y.InvoiceNumber))
                        .SelectMany(x => x)
                        .ToList());
                }
                if(filter.HasFlag(FilterOptions.RemoveInconclusive) || filter.HasFlag(FilterOptions.Default))
                {
                    skippedInvoices.AddRange(
                        Transactions
                        .Select(x => x.Invoices.Where(y => y.Status == InvoiceStatusType.PROCESSING || y.Status == InvoiceStatusType.RECEIVED || y.Status == InvoiceStatusType.SAVED).Select(y => y.InvoiceNumber))
                        .SelectMany(x => x)
                        .ToList());
                }
                if (filter.HasFlag(FilterOptions.RemoveAborted))
                {
                    skippedInvoices.AddRange(
                        Transactions
                        .Select(x => x.Invoices.Where(y => y.Status == InvoiceStatusType.ABORTED).Select(y => y.InvoiceNumber))
                        .SelectMany(x => x)
                        .ToList());
                }
            }

            // The source receives the exclusion list and does the filtering itself.
            return Source.GetInvoices(skippedInvoices);
        }

        public async Task SendInvoices(IEnumerable<InvoiceData> invoices)
        {
            // Read once per call; without a cache nothing is filtered out here.
            IEnumerable<Transaction> cachedTransactions = UseCache ? cache.GetTransactions() : Enumerable.Empty<Transaction>();
            // An invoice is dropped if any cached transaction holds the same number in any status
            // but ABORTED, so aborted invoices can be sent again.
            invoices = invoices.Where(invoice =>
                !cachedTransactions.Any(transaction =>
                    transaction.Invoices.Any(cachedInvoice =>
                        cachedInvoice.InvoiceNumber == invoice.invoiceNumber &&
                        cachedInvoice.Status != InvoiceStatusType.ABORTED)
                    )
                );

            var sendableInvoices = new List<InvoiceData>();

            foreach (InvoiceData invoice in invoices)
            {
                // Each remaining invoice is checked against the API one at a time, in sequence.
                var invoiceExists = await api.InvoiceCheck(invoice.invoiceNumber);
                if (invoiceExists)
                {
                    if (UseCache)
                    {
                        // Invoices the API already has are recorded as DONE under the placeholder
                        // id "UNKNOWN", so the cache filter above skips them on later calls;
                        // DateTime.Parse throws if the issue date string cannot be parsed.
                        cache.AddTransaction(new Transaction("UNKNOWN", new MiroZa.ProviderCore.Models.Invoice[] { new MiroZa.ProviderCore.Models.Invoice(invoice.invoiceNumber, InvoiceStatusType.DONE, 0, null, null, DateTime.Parse(invoice.invoiceIssueDate), null) }));
                    }
                }
                else
                {
                    sendableInvoices.Add(invoice);
                }
            }


            // Return if there are no sendable invoices
            if (sendableInvoices.Count() == 0)
            {
                // With nothing left to send, ManageInvoices is not called at all.
                return;
            }
            // All sendable invoices go in a single call, which returns a list of responses.
            var transactions = await api.ManageInvoices(sendableInvoices);

            if (UseCache)
            {
                // Add the sent invoices to the cache as a pending transaction
                foreach (ManageInvoiceResponse transaction in transactions)
                {
                    // Only responses with an OK function code are cached; the other invoices are
                    // not recorded, so a later call considers them again.
                    if(transaction.result.funcCode == ResultCodeType.OK)
                    {
                        cache.AddTransaction(new Transaction(transaction));
                    }
                }
            }
        }
    }
}
