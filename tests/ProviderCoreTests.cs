/*
 * The AbasERP tests write small semicolon-separated exports into fresh temp folders, with an H
 * record for the header and T records for lines. They read these through AbasERP, its static
 * helpers and the Line and Header mappings. The cache tests open SQLiteDatabaseCache twice on the
 * same database and metadata files, so data and migrations are read back from disk. The time-zone
 * test changes the process-wide TZ variable and restores it in a finally block. The error-body
 * test points the service address setting at a one-shot local listener.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using MiroZa.ProviderCore.Api;
using MiroZa.ProviderCore.Cache;
using MiroZa.ProviderCore.DataConverter;
using MiroZa.ProviderCore.DataConverter.Abas;
using MiroZa.ProviderCore.Models;
using MiroZa.ProviderCore.Properties;
using Nav.Gov.Hu.OSA;
using Xunit;

namespace MiroZa.Tests
{
    // Provider core without the service: ABAS CSV conversion, the SQLite cache, the converter's rules and the
    // service's error bodies. Enum sequences are compared as text (under Mono, enum arrays enumerate as Int32).
    // Tests that set Settings.Default["TestServiceAddress"] share the collection below.
    [Collection("TestServiceAddress")]
    public class ProviderCoreTests
    {
        // Temp folders are left in place: the cache's metadata writes its file again when finalised.
        private static string TempDir()
        {
            // A random name means no two tests share a folder.
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The customer tax number is in its full form; the currency is EUR and the rate defaults
        /// to 2, so HUF values in the tests are twice the currency values.
        /// </summary>
        private static string HeaderRecord(string number, string issueDate, string rate = "2") =>
            $"H;{number};Vevő Kft;1111;Fő utca 1;Budapest;12345678-2-41;{issueDate};30.12.2019;;Banküberweisung;Papier;EUR;{rate};;";

        [Fact]
        public void AbasErpConvertsTheExportedCsvFiles()
        {
            var dir = TempDir();
            File.WriteAllLines(Path.Combine(dir, "INVOICE1.csv"), new[] { HeaderRecord("R-1", "31.12.2019"), "T;1;Schraube;2;Stück;254;127;27", "S;x", "T;2;Kabel;1;Rolle;105;105;5" });
            // A comma-decimal exchange rate, which shows up as 385.1234 on this invoice.
            File.WriteAllLines(Path.Combine(dir, "INVOICE2.csv"), new[] { HeaderRecord("R-2", "31.12.2019", "385,1234"), "T;1;Schraube;1;;127;127;27" });
            File.WriteAllText(Path.Combine(dir, "notes.csv"), "");
            var abas = new AbasERP(dir);

            // GetInvoices refuses to run before SupplierInfo is set.
            Assert.Throws<InvalidOperationException>(() => abas.GetInvoices());

            abas.SupplierInfo = new SupplierInfoType();
            // OrderBy keeps the check independent of the order in which files are read.
            Assert.Equal(new[] { "R-1", "R-2" }, abas.GetInvoices().Select(x => x.invoiceNumber).OrderBy(x => x));
            // The list names invoices to leave out: excluding R-1 leaves R-2, with its own rate
            // 385.1234.
            Assert.Equal(385.1234m, ((InvoiceType)abas.GetInvoices(new List<string> { "R-1" }).Single().invoiceMain.Items[0]).invoiceHead.invoiceDetail.exchangeRate);
            var invoice = Assert.Single(abas.GetInvoices(new List<string> { "R-2" }));
            // Excluding R-2 leaves R-1, which is checked in detail below.
            Assert.Equal("R-1", invoice.invoiceNumber);
            var body = (InvoiceType)invoice.invoiceMain.Items[0];
            // The supplier block is the very object set as SupplierInfo.
            Assert.Same(abas.SupplierInfo, body.invoiceHead.supplierInfo);
            Assert.Equal("12345678-2-41", ((CustomerTaxNumberType)body.invoiceHead.customerInfo.customerVatData.Item).taxpayerId);
            var address = (SimpleAddressType)body.invoiceHead.customerInfo.customerAddress.Item;
            // Postal code, city and street come from the header fields.
            Assert.Equal("1111 Budapest, Fő utca 1", $"{address.postalCode} {address.city}, {address.additionalAddressDetail}");
            Assert.Equal(2m, body.invoiceHead.invoiceDetail.exchangeRate);
            var lines = body.invoiceLines.line;
            Assert.Equal(new[] { "1", "2" }, lines.Select(x => x.lineNumber));
            // Stück maps to PIECE; Rolle has no service unit and becomes OWN.
            Assert.Equal("PIECE,OWN", string.Join(",", lines.Select(x => x.unitOfMeasure)));
            // Unit price is net: 127 gross at 27 % and 105 gross at 5 % both give 100, which is
            // 200 in HUF at the rate of 2.
            Assert.Equal(new[] { 100m, 100m }, lines.Select(x => x.unitPrice));
            Assert.Equal(new[] { 200m, 200m }, lines.Select(x => x.unitPriceHUF));
            var amounts = (LineAmountsNormalType)lines[0].Item;
            Assert.Equal(200m, amounts.lineNetAmountData.lineNetAmount);
            Assert.Equal(108m, amounts.lineVatData.lineVatAmountHUF);
            var summary = (SummaryNormalType)body.invoiceSummary.Items[0];
            Assert.Equal(300m, summary.invoiceNetAmount);
            Assert.Equal(59m, summary.invoiceVatAmount);
            // Summary: net 200 + 100 = 300, VAT 54 + 5 = 59, which is 118 in HUF.
            Assert.Equal(118m, summary.invoiceVatAmountHUF);
            Assert.Equal(new[] { 0.27m, 0.05m }, summary.summaryByVatRate.Select(x => (decimal)x.vatRate.Item));
            // Gross per rate is each line's gross amount, 254 and 105.
            Assert.Equal(new[] { 254m, 105m }, summary.summaryByVatRate.Select(x => x.vatRateGrossData.vatRateGrossAmount));
        }

        // The hook reads the folder's access rules, which exist on Windows only (Mono throws PlatformNotSupportedException).
        public sealed class WindowsFactAttribute : FactAttribute
        {
            public WindowsFactAttribute()
            {
                // A backslash separator marks Windows; elsewhere xUnit skips the test with this
                // reason.
                if (Path.DirectorySeparatorChar != '\\') Skip = "needs Windows access control";
            }
        }

        [WindowsFact]
        public void MoveInvoiceFileMovesTheFilesOfAcceptedInvoicesToSentInvoices()
        {
            var dir = TempDir();
            // File names are INVOICE followed by the invoice number, which ties them to R-1 and
            // R-2; empty contents are enough here.
            File.WriteAllText(Path.Combine(dir, "INVOICER-1.csv"), "");
            File.WriteAllText(Path.Combine(dir, "INVOICER-2.csv"), "");
            var hook = new ProviderCore.Hooks.Abas.MoveInvoiceFile(new AbasERP(dir));

            // R-1 is done and R-2 aborted; only the done invoice's file moves to Sent-Invoices.
            hook.Callback(new List<Transaction> { new Transaction("T1", new[] { new Invoice("R-1", InvoiceStatusType.DONE, 1), new Invoice("R-2", InvoiceStatusType.ABORTED, 2) }) });

            Assert.True(File.Exists(Path.Combine(dir, "Sent-Invoices", "INVOICER-1.csv")));
            Assert.True(File.Exists(Path.Combine(dir, "INVOICER-2.csv")));
        }

        [Theory]
        [InlineData("31.12.2019", "2019-12-31")]
        [InlineData("1.2.2020", "2020-02-01")]
        [InlineData("kein Datum", null)]
        public void AbasErpReadsGermanDates(string date, string expected)
        {
            var file = Path.Combine(TempDir(), "INVOICE3.csv");
            // A header without any T record is enough to read the issue date.
            File.WriteAllLines(file, new[] { HeaderRecord("R-3", date) });

            // invoiceIssueDate is text, so both sides are parsed before comparing; dates read as
            // day.month.year with single digits allowed, and text that is no date gives null.
            var issueDate = new AbasERP { SupplierInfo = new SupplierInfoType() }.ParseFile(file).invoiceIssueDate;

            if (expected == null) Assert.Null(issueDate);
            else Assert.Equal(DateTime.Parse(expected, CultureInfo.InvariantCulture), DateTime.Parse(issueDate));
        }

        [Theory]
        [InlineData("1.234,56", "1234.56")]
        [InlineData(" 1 234,5 ", "1234.5")]
        [InlineData("12.995", "12995")]
        [InlineData("12.50", "12.50")]
        [InlineData("0,125", "0.12")]
        [InlineData("zwölf", null)]
        public void GetDecimalReadsCommaAndDotNumbers(string text, string expected)
        {
            // A comma is the decimal mark, and a dot is a thousands separator before three digits
            // (12.995) but a decimal point before two (12.50). Spaces are dropped, results carry
            // at most two decimals (0,125 gives 0.12), and non-numbers throw ArgumentException.
            if (expected == null)
                Assert.Throws<ArgumentException>(() => AbasERP.GetDecimal(text));
            else
                Assert.Equal(decimal.Parse(expected, CultureInfo.InvariantCulture), AbasERP.GetDecimal(text));
        }

        [Theory]
        [InlineData("Stück ", UnitOfMeasureType.PIECE, true)]
        [InlineData("KG", UnitOfMeasureType.KILOGRAM, true)]
        [InlineData("m", UnitOfMeasureType.METER, true)]
        [InlineData("l", UnitOfMeasureType.LITER, true)]
        [InlineData("Karton", UnitOfMeasureType.CARTON, true)]
        [InlineData("Rolle", UnitOfMeasureType.OWN, false)]
        public void AbasUnitsMapToServiceUnits(string unit, UnitOfMeasureType expected, bool known)
        {
            // GetNTCAUnit returns the unit together with a flag telling whether it was recognised;
            // trailing spaces and letter case do not matter, and an unknown unit gives OWN with
            // false.
            Assert.Equal((expected, known), Line.GetNTCAUnit(unit));
        }

        [Theory]
        [InlineData("Banküberweisung", PaymentMethodType.TRANSFER)]
        [InlineData("EC-Karte", PaymentMethodType.CARD)]
        [InlineData("Bargeld", PaymentMethodType.CASH)]
        [InlineData("Voucher", PaymentMethodType.VOUCHER)]
        [InlineData("Scheck", PaymentMethodType.OTHER)]
        public void AbasPaymentMethodsMap(string method, PaymentMethodType expected)
        {
            // Known German payment names map directly; anything else, such as Scheck, becomes
            // OTHER.
            Assert.Equal(expected, Header.GetPaymentMethod(method));
        }

        [Theory]
        [InlineData("per EDI", InvoiceAppearanceType.EDI)]
        [InlineData("Keine EDI, Papier", InvoiceAppearanceType.PAPER)]
        [InlineData("Elektronisch", InvoiceAppearanceType.ELECTRONIC)]
        [InlineData("Fax", InvoiceAppearanceType.UNKNOWN)]
        public void AbasAppearancesMap(string appearance, InvoiceAppearanceType expected)
        {
            // Keine EDI, Papier maps to PAPER even though it contains EDI; an unknown value gives
            // UNKNOWN.
            Assert.Equal(expected, Header.GetInvoiceAppearance(appearance));
        }

        [Fact, Trait("Category", "SQLiteCache")]
        public void CacheStoresReadsBackAndUpdatesTransactions()
        {
            var dir = TempDir();
            string db = Path.Combine(dir, "cache.db"), meta = Path.Combine(dir, "cache-meta.json");
            var cache = new SQLiteDatabaseCache(db, meta);
            var issued = new DateTime(2021, 3, 1);
            // R-1 carries its original invoice data and R-2 none, so both the stored and the null
            // case are read back.
            var transaction = new Transaction("T1", new[]
            {
                new Invoice("R-1", InvoiceStatusType.RECEIVED, 1, null, null, issued, new InvoiceData { invoiceNumber = "R-1", invoiceIssueDate = "2021-03-01", invoiceMain = new InvoiceMainType { Items = new object[] { new InvoiceType() } } }),
                new Invoice("R-2", InvoiceStatusType.RECEIVED, 2, null, null, issued, null)
            });
            cache.AddTransaction(transaction);
            // The messages are set on the invoice before UpdateInvoiceStatus; the reopened cache
            // returns them with the new status.
            transaction.Invoices[1].TechnicalValidationMessages = new[] { new TechnicalValidationResultType { message = "bad" } };
            cache.UpdateInvoiceStatus(transaction, transaction.Invoices[1], InvoiceStatusType.ABORTED);
            var syncedAt = new DateTime(2021, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            // LastSyncAt is kept in the metadata file, which the second cache reads back.
            cache.Metadata.LastSyncAt = syncedAt;

            // A second cache on the same files reads everything back from disk.
            var reopened = new SQLiteDatabaseCache(db, meta);
            var read = Assert.Single(reopened.GetTransactions());
            Assert.Equal("T1", read.TransactionId);
            Assert.Equal(new[] { "R-1", "R-2" }, read.Invoices.Select(x => x.InvoiceNumber));
            Assert.Equal("RECEIVED,ABORTED", string.Join(",", read.Invoices.Select(x => x.Status)));
            Assert.Equal(issued, read.Invoices[0].IssueDate);
            Assert.Equal("R-1", read.Invoices[0].OriginalResult.invoiceNumber);
            Assert.Null(read.Invoices[1].OriginalResult);
            Assert.Equal("bad", read.Invoices[1].TechnicalValidationMessages.Single().message);
            Assert.Equal(syncedAt, reopened.Metadata.LastSyncAt);
            // The body's runtime type survives the round trip, which means the stored form records
            // type names.
            Assert.IsType<InvoiceType>(read.Invoices[0].OriginalResult.invoiceMain.Items.Single());
            // Keeps the first cache alive up to here, since its metadata writes the file again
            // when finalised.
            GC.KeepAlive(cache);

            // A stored type name outside the data model is refused.
            using (var conn = new SQLiteConnection($"Data Source={db}").OpenAndReturn())
                conn.Execute("UPDATE invoices SET original_invoice = replace(original_invoice, 'Nav.Gov.Hu.OSA.InvoiceType, MiroZa.ProviderCore', 'System.Version, mscorlib')");
            // ToList makes sure the altered row is read inside the assertion.
            Assert.Throws<Newtonsoft.Json.JsonSerializationException>(() => reopened.GetTransactions().ToList());
        }

        [Fact]
        public void InvoiceFromAResultWithoutItsOriginalInvoice()
        {
            // Without an original invoice the number stays null and the issue date default, while
            // the index comes from the result.
            var invoice = new Invoice(new ProcessingResultType { index = 2, invoiceStatus = InvoiceStatusType.ABORTED });
            Assert.Equal((null, 2, default(DateTime)), (invoice.InvoiceNumber, invoice.Index, invoice.IssueDate));
        }

        [Fact, Trait("Category", "SQLiteCache")]
        public void MigrationsRunOnceInNameOrder()
        {
            var dir = TempDir();
            string db = Path.Combine(dir, "cache.db"), meta = Path.Combine(dir, "cache-meta.json");
            var first = new SQLiteDatabaseCache(db, meta);
            // The second cache runs the migration step again on a database that already has both
            // tables.
            new SQLiteDatabaseCache(db, meta);
            // The first cache's metadata rewrites the file when finalised, so it stays alive past the second load.
            GC.KeepAlive(first);

            using (var conn = new SQLiteConnection($"Data Source={db}"))
            {
                conn.Open();
                // Exactly two rows in rowid order: each migration is recorded once, with names in
                // ascending order.
                Assert.Equal(new[] { "_202004061333_create_transactions_table", "_202004061342_create_invoices_table" },
                    conn.Query<string>("SELECT name FROM migrations ORDER BY rowid"));
            }
        }

        // Under a zone ahead of UTC (Mono reads TZ again after ClearCachedData; the zone is process-wide, so this test
        // stays in this collection): response header and date-only values read back as sent, the request timestamp as UTC.
        [Fact]
        public void ResponsesAndHeaderTimestampUnderAZoneAheadOfUtc()
        {
            var tz = Environment.GetEnvironmentVariable("TZ");
            // Tokyo is nine hours ahead of UTC, with no daylight saving.
            Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
            TimeZoneInfo.ClearCachedData();
            try
            {
                var response = (QueryInvoiceDigestResponse)new System.Xml.Serialization.XmlSerializer(typeof(QueryInvoiceDigestResponse)).Deserialize(new StringReader(
                    "<QueryInvoiceDigestResponse xmlns=\"http://schemas.nav.gov.hu/OSA/3.0/api\" xmlns:common=\"http://schemas.nav.gov.hu/NTCA/1.0/common\">"
                    + "<common:header><common:requestId>R1</common:requestId></common:header><invoiceDigestResult><invoiceDigest><invoiceIssueDate>2021-03-04</invoiceIssueDate>"
                    + "<paymentDate>2021-03-05</paymentDate><invoiceDeliveryDate>2021-03-06</invoiceDeliveryDate></invoiceDigest></invoiceDigestResult></QueryInvoiceDigestResponse>"));
                Assert.Equal("R1", response.header?.requestId);
                var digest = response.invoiceDigestResult.invoiceDigest.Single();
                // Date-only values keep their day, 4, 5 and 6, without a shift by the zone.
                Assert.Equal(new[] { 4, 5, 6 }, new[] { digest.invoiceIssueDate, digest.paymentDate, digest.invoiceDeliveryDate }.Select(x => x.Day));
                var header = new BasicHeaderType { timestamp = new DateTime(2021, 3, 4, 14, 6, 7, 123, DateTimeKind.Local) };
                // 14:06:07.123 Tokyo time minus nine hours is 05:06:07.123 UTC, written with
                // milliseconds and a Z suffix.
                Assert.Equal("2021-03-04T05:06:07.123Z", header.timestamp_proxy);
            }
            finally
            {
                // TZ and the cached zone data are reset even when an assertion failed, since both
                // are process-wide.
                Environment.SetEnvironmentVariable("TZ", tz);
                TimeZoneInfo.ClearCachedData();
            }
        }

        /// <summary>
        /// An error body with a result message and two technical validation messages, a and b.
        /// </summary>
        private const string ErrorBody = "<GeneralErrorResponse xmlns=\"http://schemas.nav.gov.hu/OSA/3.0/api\" xmlns:common=\"http://schemas.nav.gov.hu/NTCA/1.0/common\">"
            + "<common:result><common:funcCode>ERROR</common:funcCode><common:message>Bad request</common:message></common:result>"
            + "<technicalValidationMessages><common:validationResultCode>ERROR</common:validationResultCode><common:message>a</common:message></technicalValidationMessages>"
            + "<technicalValidationMessages><common:validationResultCode>ERROR</common:validationResultCode><common:message>b</common:message></technicalValidationMessages></GeneralErrorResponse>";

        private const string ExceptionBody = "<GeneralExceptionResponse xmlns=\"http://schemas.nav.gov.hu/NTCA/1.0/common\">"
            + "<funcCode>ERROR</funcCode><errorCode>OPERATION_FAILED</errorCode><message>Service down</message></GeneralExceptionResponse>";

        // A listener on 127.0.0.1 answers one request with the given body and status 500.
        [Theory]
        [InlineData(ErrorBody, typeof(GeneralErrorResponseException), "Bad request:a,b")]
        [InlineData(ExceptionBody, typeof(GeneralExceptionResponseException), "Service down")]
        public async Task ErrorBodiesTurnIntoTheirExceptions(string body, Type expected, string message)
        {
            // Port 0 asks the OS for a free port, released again for HttpListener to take.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            try
            {
                // Serves exactly one request and returns the path it was sent to.
                var served = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    context.Response.StatusCode = 500;
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                    return context.Request.Url.AbsolutePath;
                });
                // Points Test-mode clients at the listener.
                Settings.Default["TestServiceAddress"] = $"http://127.0.0.1:{port}/";
                var client = new NTCAClient_3_0(ApiMode.Test);

                // ThrowsAnyAsync accepts any exception type and leaves the exact type to IsType
                // below.
                var ex = await Assert.ThrowsAnyAsync<Exception>(() =>
                    client.ExchangeToken(RequestFactory.CreateRequest<TokenExchangeRequest>("user", "password", "12345678", "key")));

                Assert.IsType(expected, ex);
                // The error body's message is the result message, a colon, then the technical
                // messages joined by commas: Bad request:a,b.
                Assert.Equal(message, ex.Message);
                // The token exchange goes to invoiceService/v3/tokenExchange under the configured
                // address.
                Assert.Equal("/invoiceService/v3/tokenExchange", await served);
            }
            finally
            {
                // Stopped in finally so that a failed assertion does not leave the port bound.
                listener.Stop();
            }
        }
    }
}
