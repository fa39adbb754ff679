// The provider core's jobs against the stand-in for the Online Invoice 3.0 service (stubs/NavService), started per test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MiroZa.ProviderCore;
using MiroZa.ProviderCore.Api;
using MiroZa.ProviderCore.Cache;
using MiroZa.ProviderCore.DataConverter;
using MiroZa.ProviderCore.Models;
using Nav.Gov.Hu.OSA;
using Xunit;

namespace MiroZa.Tests
{
    // Tests that set Settings.Default["TestServiceAddress"] share one collection.
    [Collection("TestServiceAddress")]
    public class NavServiceTests : IDisposable
    {
        /// <summary>
        /// The stub user is registered in the constructor with these same values, so every facade,
        /// manager and request below acts as that user.
        /// </summary>
        const string Login = "techuser01", Password = "Secret-1", SignKey = "ab-cd12-3456789012345ABCDEFGHIJK", ExchangeKey = "0123456789ABCDEF", Tax = "12345678";
        readonly NavStub.NavService service = new NavStub.NavService();
        /// <summary>
        /// A new folder per instance keeps each test's export files and cache apart.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "navtests-" + Guid.NewGuid().ToString("N"));

        public NavServiceTests()
        {
            service.AddUser(Login, Password, SignKey, ExchangeKey, Tax);
            // The customer taxpayer; its number's first eight digits are the customer tax number
            // in every export header, and the taxpayer query reads its name back.
            service.AddTaxpayer("87654321-2-13", "Customer Kft", "2000", "Szentendre", "Fo ter");
            service.Start();
            // Test-mode clients take their address from this setting, so it is set once the stub
            // has started and before any facade or manager is built.
            MiroZa.ProviderCore.Properties.Settings.Default["TestServiceAddress"] = service.BaseAddress.ToString();
            Directory.CreateDirectory(dir);
        }

        // The temp folder stays: the cache keeps its database open, and its metadata rewrites its file
        // when finalised (a missing folder then ends the test process).
        public void Dispose()
        {
            service.Stop();
        }

        /// <summary>
        /// Each call gives a new facade with the same credentials in Test mode, so all of them
        /// reach the same stub.
        /// </summary>
        ApiFacade Api() => new ApiFacade(Login, Password, Tax, SignKey, ExchangeKey, ApiMode.Test);

        /// <summary>
        /// Every call opens the same two files, so a second Cache() in a test sees what the first
        /// one wrote.
        /// </summary>
        SQLiteDatabaseCache Cache() => new SQLiteDatabaseCache(Path.Combine(dir, "cache.db"), Path.Combine(dir, "cache-meta.json"));

        /// <summary>
        /// The manager ties the user's credentials to the given cache and invoice source.
        /// </summary>
        TransactionManager Manager(ICache cache, IInvoiceDataSource source) => new TransactionManager(Login, Password, Tax, SignKey, ExchangeKey, cache, ApiMode.Test, source);

        /// <summary>
        /// Builds a bare request of type T with the user's credentials and sign key; the caller
        /// fills in the query and sends it through the client.
        /// </summary>
        T Request<T>() where T : BasicOnlineInvoiceRequestType, new() => RequestFactory.CreateRequest<T>(Login, Password, Tax, SignKey);

        // One ABAS export file per invoice number, as the ERP writes them.
        AbasERP Source(params string[] numbers)
        {
            // Files are named by position, invoice0.csv upwards, so a later call overwrites the
            // first files and keeps higher-numbered ones. Source("INV-1") then Source("INV-1",
            // "INV-2") leaves INV-1 in invoice0.csv and INV-2 in invoice1.csv. Each file has one
            // line of 254 gross at 27 %, which is 200 net.
            for (int i = 0; i < numbers.Length; i++)
                File.WriteAllLines(Path.Combine(dir, $"invoice{i}.csv"), new[]
                {
                    $"H;{numbers[i]};Customer Kft;2000;Fo ter 1;Szentendre;87654321;01.12.2026;01.12.2026;;Banküberweisung;Papier;HUF;1;;",
                    "T;1;Widget;2;Stück;254;127;27"
                });
            // The supplier's taxpayer id is Tax, the number the stub user was registered with.
            return new AbasERP(dir)
            {
                SupplierInfo = new SupplierInfoType
                {
                    supplierTaxNumber = new TaxNumberType { taxpayerId = Tax, vatCode = "2", countyCode = "41" },
                    supplierName = "Supplier Kft",
                    supplierAddress = new AddressType { Item = new SimpleAddressType { countryCode = "HU", postalCode = "1111", city = "Budapest", additionalAddressDetail = "Fo utca 1" } }
                }
            };
        }

        /// <summary>
        /// Entries read number:status and are sorted, so the result does not depend on the order in
        /// which the service or cache returns them; an empty invoice number sorts first, as in
        /// :ABORTED.
        /// </summary>
        static string Statuses(Transaction transaction) =>
            string.Join(",", transaction.Invoices.Select(x => x.InvoiceNumber + ":" + x.Status).OrderBy(x => x));

        [Fact, Trait("Category", "SQLiteCache")]
        public async Task SendInvoices_SendsNewInvoicesOnceAndCachesThemAsReceived()
        {
            var cache = Cache();
            var source = Source("INV-1", "INV-2");
            var manager = Manager(cache, source);

            await manager.SendInvoices(source.GetInvoices());
            // The second call reads the same two invoices again, which the cache already holds as
            // received; the assertions below expect one transaction only.
            await manager.SendInvoices(source.GetInvoices());

            var sent = Assert.Single(cache.GetTransactions());
            Assert.Equal("INV-1:RECEIVED,INV-2:RECEIVED", Statuses(sent));
            // The service's own status of that transaction shows both invoices went out in it.
            Assert.Equal(2, (await Api().GetStatus(sent.TransactionId)).processingResults.processingResult.Length);
        }

        [Fact, Trait("Category", "SQLiteCache")]
        public async Task SendInvoices_CachesAnInvoiceTheServiceHasUnderUnknown()
        {
            var api = Api();
            // INV-1 is sent without the cache and its status queried, so the service knows it
            // before the manager runs.
            await api.GetStatus((await api.ManageInvoices(Source("INV-1").GetInvoices()))[0].transactionId);
            var cache = Cache();
            var source = Source("INV-1", "INV-2");

            // The manager's new transaction holds INV-2 only; INV-1, already on the service, is
            // cached under the transaction id UNKNOWN with status DONE.
            await Manager(cache, source).SendInvoices(source.GetInvoices());

            var cached = cache.GetTransactions().ToList();
            Assert.Equal("INV-1:DONE", Statuses(Assert.Single(cached, x => x.TransactionId == "UNKNOWN")));
            Assert.Equal("INV-2:RECEIVED", Statuses(Assert.Single(cached, x => x.TransactionId != "UNKNOWN")));
        }

        [Fact]
        public async Task ManageInvoices_SendsAtMost100InvoicesPerTransaction()
        {
            var file = Path.Combine(dir, "invoice0.csv");
            var erp = Source("X");
            // ParseFile runs for each copy, so each of the 250 invoices is its own object with its
            // own number, B1 to B250.
            var invoices = Enumerable.Range(1, 250).Select(i => { var x = erp.ParseFile(file); x.invoiceNumber = "B" + i; return x; }).ToList();

            var responses = await Api().ManageInvoices(invoices);

            // 250 invoices split into 100 + 100 + 50, each chunk in its own transaction.
            Assert.Equal(new[] { 100, 100, 50 }, responses.Select(x => x.Invoices.Count));
            Assert.Equal(3, responses.Select(x => x.transactionId).Distinct().Count());
        }

        [Fact, Trait("Category", "SQLiteCache")]
        public async Task GetTransactions_SyncsStatusesAndMessagesIntoTheCache()
        {
            // Unlike the test above, INV-2's status is not queried here, and the manager sends
            // INV-2 again below.
            var earlier = (await Api().ManageInvoices(Source("INV-2").GetInvoices()))[0].transactionId;
            var cache = Cache();
            // The empty invoice number is meant to be rejected: the service aborts it with
            // technical validation messages.
            var source = Source("INV-1", "INV-2", "");
            var manager = Manager(cache, source);
            await manager.SendInvoices(source.GetInvoices());

            // Keys tell the earlier transaction from the manager's one; ToDictionary throws on a
            // duplicate key, and a missing key fails below, so exactly these two must come back.
            var synced = (await manager.GetTransactions()).ToDictionary(x => x.TransactionId == earlier ? "earlier" : "sent");

            Assert.Equal("INV-2:DONE", Statuses(synced["earlier"]));
            // Sorted statuses: the empty number and the resent INV-2 are aborted, while INV-1 is
            // done.
            Assert.Equal(":ABORTED,INV-1:DONE,INV-2:ABORTED", Statuses(synced["sent"]));
            Assert.NotNull(synced["sent"].Invoices.Single(x => x.InvoiceNumber == "").TechnicalValidationMessages);
            Assert.NotNull(synced["sent"].Invoices.Single(x => x.InvoiceNumber == "INV-2").BusinessValidationMessages);
            // Both sides are sorted lists of status strings, so the cache must hold the same
            // transactions with the same statuses as the sync returned.
            Assert.Equal(synced.Values.Select(Statuses).OrderBy(x => x), cache.GetTransactions().Select(Statuses).OrderBy(x => x));
        }

        // Passes everything to the cache; on the first transaction added it runs OnAdd, as when an invoice is sent meanwhile.
        class SubmittingCache : ICache
        {
            /// <summary>
            /// Inner receives every call; OnAdd is the action run once.
            /// </summary>
            public ICache Inner; public Action OnAdd;
            public ICacheMetadata Metadata => Inner.Metadata;
            public IEnumerable<Transaction> GetTransactions() => Inner.GetTransactions();
            public void UpdateInvoiceStatus(Transaction t, Invoice i, InvoiceStatusType s) => Inner.UpdateInvoiceStatus(t, i, s);
            public void AddTransaction(Transaction t)
            {
                Inner.AddTransaction(t);
                OnAdd?.Invoke();
                // Cleared after the first call, so later additions in the same test send nothing.
                OnAdd = null;
            }
        }

        [Fact, Trait("Category", "SQLiteCache")]
        public async Task GetTransactions_ALaterSyncFetchesWhatAnEarlierOneMissed()
        {
            var api = Api();
            var cache = Cache();
            await api.ManageInvoices(Source("INV-1").GetInvoices());
            // INV-2 is sent during the first sync, after its query window was fixed.
            var manager = Manager(new SubmittingCache { Inner = cache, OnAdd = () => api.ManageInvoices(Source("INV-2").GetInvoices()).Wait() }, null);
            await manager.GetTransactions();
            // The status query of INV-3's transaction fails once.
            service.FailNextStatus.Add((await api.ManageInvoices(Source("INV-3").GetInvoices()))[0].transactionId);
            // This sync meets the failing status query of INV-3's transaction; the next one has to
            // fetch what the earlier syncs left out.
            await manager.GetTransactions();
            await manager.GetTransactions();

            // All three invoices must end up in the cache, including INV-2 and INV-3, which
            // earlier syncs missed.
            Assert.Equal("INV-1,INV-2,INV-3", string.Join(",", cache.GetTransactions().SelectMany(x => x.Invoices).Select(x => x.InvoiceNumber).OrderBy(x => x)));
        }

        [Theory, Trait("Category", "SQLiteCache")]
        [InlineData(FilterOptions.Default, "INV-2,INV-4")]
        [InlineData(FilterOptions.RemoveAborted, "INV-1,INV-3,INV-4")]
        [InlineData(FilterOptions.Default | FilterOptions.RemoveAborted, "INV-4")]
        [InlineData(FilterOptions.None, "INV-1,INV-2,INV-3,INV-4")]
        public void GetInvoices_LeavesOutInvoicesByTheirStatus(FilterOptions filter, string expected)
        {
            var cache = Cache();
            // Seeded statuses: INV-1 is done, INV-2 aborted and INV-3 received, while INV-4 exists
            // only in the export. By the expected lists, Default drops the invoices held as done
            // or received, and RemoveAborted drops the aborted one.
            cache.AddTransaction(new Transaction("T1", new[]
            {
                new Invoice("INV-1", InvoiceStatusType.DONE, 1), new Invoice("INV-2", InvoiceStatusType.ABORTED, 2), new Invoice("INV-3", InvoiceStatusType.RECEIVED, 3)
            }));
            var manager = Manager(cache, Source("INV-1", "INV-2", "INV-3", "INV-4"));
            // T1 exists only in the cache, never on the stub, so syncing unfinished transactions
            // is turned off to keep the test on the seeded statuses.
            manager.SyncUnfinishedTransactions = false;

            Assert.Equal(expected, string.Join(",", manager.GetInvoices(filter).Select(x => x.invoiceNumber).OrderBy(x => x)));
        }

        [Fact]
        public async Task GetTransactions_QueriesEveryWindowAndPageOfALongRange()
        {
            var api = Api();
            // PageSize + 2 single-invoice transactions, more than one page of results.
            for (int i = 0; i < NavStub.NavService.PageSize + 2; i++)
                await api.ManageInvoices(Source("P" + i).GetInvoices());

            // The span reaches a minute past now, covering what was just sent, and 75 days back.
            var transactions = await api.GetTransactions(DateTime.UtcNow.AddMinutes(1), DateTime.UtcNow.AddDays(-75));

            Assert.Equal(NavStub.NavService.PageSize + 2, transactions.Select(x => x.transactionId).Distinct().Count());
            // Equal distinct and total counts mean no transaction is returned twice across windows
            // and pages.
            Assert.Equal(NavStub.NavService.PageSize + 2, transactions.Length);
        }

        [Fact]
        public async Task ServiceCalls_AnswerFromTheSentInvoices()
        {
            var api = Api();
            var client = ClientFactory.GetClient(ApiMode.Test);
            var id = (await api.ManageInvoices(Source("INV-1").GetInvoices()))[0].transactionId;
            // The first status query already reports DONE.
            Assert.Equal(InvoiceStatusType.DONE, (await api.GetStatus(id)).processingResults.processingResult[0].invoiceStatus);

            var data = Request<QueryInvoiceDataRequest>();
            data.invoiceNumberQuery = new InvoiceNumberQueryType { invoiceNumber = "INV-1", invoiceDirection = InvoiceDirectionType.OUTBOUND };
            // The client sends the request as built and returns the typed response.
            var result = (await client.SendRequest<QueryInvoiceDataRequest, QueryInvoiceDataResponse>(data)).invoiceDataResult;
            Assert.Equal(id, result.auditData.transactionId);
            // invoiceData holds the invoice XML as bytes, which must contain the number as sent.
            Assert.Contains("<invoiceNumber>INV-1</invoiceNumber>", Encoding.UTF8.GetString(result.invoiceData));

            var digest = Request<QueryInvoiceDigestRequest>();
            digest.page = 1;
            digest.invoiceDirection = InvoiceDirectionType.OUTBOUND;
            // The interval covers the month of the issue date written in every export header.
            digest.invoiceQueryParams = new InvoiceQueryParamsType
            {
                mandatoryQueryParams = new MandatoryQueryParamsType { Item = new DateIntervalParamType { dateFrom = new DateTime(2026, 12, 1), dateTo = new DateTime(2026, 12, 31) } }
            };
            var found = Assert.Single((await client.SendRequest<QueryInvoiceDigestRequest, QueryInvoiceDigestResponse>(digest)).invoiceDigestResult.invoiceDigest);
            // Net 200 is the single line's 254 gross at 27 %; the customer number is the header's
            // tax number.
            Assert.Equal(("INV-1", "87654321", 200m), (found.invoiceNumber, found.customerTaxNumber, found.invoiceNetAmount));

            var chain = Request<QueryInvoiceChainDigestRequest>();
            chain.page = 1;
            chain.invoiceChainQuery = new InvoiceChainQueryType { invoiceNumber = "INV-1", invoiceDirection = InvoiceDirectionType.OUTBOUND };
            var element = Assert.Single((await client.SendRequest<QueryInvoiceChainDigestRequest, QueryInvoiceChainDigestResponse>(chain)).invoiceChainDigestResult.invoiceChainElement);
            // The chain has a single element, the invoice's creation.
            Assert.Equal(ManageInvoiceOperationType.CREATE, element.invoiceChainDigest.invoiceOperation);

            var taxpayer = Request<QueryTaxpayerRequest>();
            taxpayer.taxNumber = "87654321";
            // The name registered with AddTaxpayer in the constructor.
            Assert.Equal("Customer Kft", (await client.SendRequest<QueryTaxpayerRequest, QueryTaxpayerResponse>(taxpayer)).taxpayerData.taxpayerName);

            var annulment = Request<ManageAnnulmentRequest>();
            // The annulment request carries the exchange token, which the facade returns
            // decrypted.
            annulment.exchangeToken = (await api.ExchangeToken()).DecryptedExchangeToken;
            annulment.annulmentOperations = new[]
            {
                new AnnulmentOperationType
                {
                    // Index 1, as the only operation in the request.
                    index = 1,
                    annulmentOperation = ManageAnnulmentOperationType.ANNUL,
                    invoiceAnnulment = Encoding.UTF8.GetBytes(new InvoiceAnnulment
                    {
                        annulmentReference = "INV-1", annulmentTimestamp = DateTime.UtcNow, annulmentCode = AnnulmentCodeType.ERRATIC_DATA, annulmentReason = "Wrong data"
                    }.ToXml())
                }
            };
            var annulled = (await client.SendRequest<ManageAnnulmentRequest, ManageAnnulmentResponse>(annulment)).transactionId;
            // The annulment's transaction is done at once, and afterwards InvoiceCheck returns
            // false for INV-1.
            Assert.Equal(InvoiceStatusType.DONE, (await api.GetStatus(annulled)).processingResults.processingResult[0].invoiceStatus);
            Assert.False(await api.InvoiceCheck("INV-1"));
        }
    }
}
