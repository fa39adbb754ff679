/*
 * Checks the data model against the XML samples and schemas in the nav-schema output folder, and
 * against an invoice parsed from a CSV export. The sample test reads a request through
 * XmlSerializer, clears its signature and has Finalise compute it again. It then compares the
 * written XML with the sample. The other two tests share ParsedInvoice, which writes one export
 * into a fresh temp folder and parses it. Its result is written with ToXml, read back through
 * ProcessingResultType.OriginalInvoice and validated against the schemas under a comma-decimal
 * culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using MiroZa.ProviderCore.Api;
using MiroZa.ProviderCore.DataConverter;
using Nav.Gov.Hu.OSA;
using Xunit;

namespace MiroZa.Tests
{
    // The service's data model: request signing and XML against the schema's samples, and an invoice's XML round trip.
    public class DataModelTests
    {
        [Theory]
        [InlineData("sample-tokenExchange.xml", typeof(TokenExchangeRequest))]
        [InlineData("sample-manageAnnulment.xml", typeof(ManageAnnulmentRequest))]
        public void FinaliseSignsAndWritesRequestsLikeTheSamples(string file, Type type)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nav-schema", file);
            var sample = XDocument.Load(path);
            // Comments are removed so that the final text comparison only sees elements,
            // attributes and values.
            sample.DescendantNodes().OfType<XComment>().Remove();
            // The sample gives requestId, timestamp and operations; the timestamp is set by hand (its XML setter ignores values).
            var request = (BasicOnlineInvoiceRequestType)new XmlSerializer(type).Deserialize(new StringReader(sample.ToString()));
            // AdjustToUniversal turns the parsed value into UTC, so the result does not depend on
            // the machine's time zone.
            request.header.timestamp = DateTime.Parse(sample.Descendants().First(x => x.Name.LocalName == "timestamp").Value,
                CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
            // The key is read from the raw file text with a lazy match; Groups[1] is the text
            // between the first pair of signKey tags.
            request.SignatureKey = Regex.Match(File.ReadAllText(path), "<signKey>(.+?)</signKey>").Groups[1].Value;
            // Keeping the sample's signature and then clearing it makes the assertion below prove
            // that Finalise computed the value itself.
            var expected = request.user.requestSignature.Value;
            request.user.requestSignature = null;

            request.Finalise();

            Assert.True(request.IsFinalised);
            Assert.Equal(expected, request.user.requestSignature.Value);
            var written = XDocument.Parse(request.ToXml());
            // Namespace declarations are dropped from both documents because prefixes and where
            // they are declared may differ, while element names keep their namespaces and still
            // have to match.
            foreach (var doc in new[] { sample, written })
                doc.Descendants().Attributes().Where(x => x.IsNamespaceDeclaration).Remove();
            Assert.Equal(sample.Root.ToString(), written.Root.ToString());
        }

        // An export as the ERP writes it, parsed by AbasERP.
        static InvoiceData ParsedInvoice()
        {
            // A random folder per call means the parser only sees the one file written here.
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // 254 and 105 come back as the gross amounts per VAT rate, 27 and 5 as the rates: 254
            // at 27 % splits into 200 net and 54 VAT, and 105 at 5 % into 100 and 5. The summary
            // is therefore 300 net and 59 VAT.
            File.WriteAllLines(Path.Combine(dir, "INVOICE7.csv"), new[] {
                "H;R-7;Vevő Kft;1111;Fő utca 1;Budapest;12345678;31.12.2019;30.12.2019;;Banküberweisung;Papier;HUF;1;;",
                "T;1;Schraube;2;Stück;254;127;27", "T;2;Kabel;1;Rolle;105;105;5" });
            // SupplierInfo is set before GetInvoices, which throws InvalidOperationException
            // without it.
            var abas = new AbasERP(dir) { SupplierInfo = new SupplierInfoType { supplierName = "Szállító Kft",
                supplierTaxNumber = new TaxNumberType { taxpayerId = "87654321" },
                supplierAddress = new AddressType { Item = new SimpleAddressType { countryCode = "HU", postalCode = "1000", city = "Budapest", additionalAddressDetail = "Út 2" } } } };
            // Single fails the test unless exactly one invoice was parsed.
            return abas.GetInvoices().Single();
        }

        [Fact]
        public void ParsedInvoiceReadsBackFromItsXml()
        {
            var invoice = ParsedInvoice();

            var xml = invoice.ToXml();
            // OriginalInvoice reads the invoice back from the bytes held in originalRequest.
            var read = new ProcessingResultType { originalRequest = Encoding.UTF8.GetBytes(xml) }.OriginalInvoice;

            XNamespace data = "http://schemas.nav.gov.hu/OSA/3.0/data", @base = "http://schemas.nav.gov.hu/OSA/3.0/base";
            var doc = XDocument.Parse(xml);
            Assert.Equal(data + "InvoiceData", doc.Root.Name);
            // In document order the supplier's taxpayer id comes before the customer's.
            Assert.Equal(new[] { "87654321", "12345678" }, doc.Descendants(@base + "taxpayerId").Select(x => x.Value));
            Assert.IsType<InvoiceData>(read);
            Assert.Equal("R-7", read.invoiceNumber);
            Assert.Equal(invoice.invoiceIssueDate, read.invoiceIssueDate);
            var body = (InvoiceType)read.invoiceMain.Items[0];
            Assert.Equal("Budapest", ((SimpleAddressType)body.invoiceHead.supplierInfo.supplierAddress.Item).city);
            Assert.Equal(new[] { "Schraube", "Kabel" }, body.invoiceLines.line.Select(x => x.lineDescription));
            Assert.Equal(new[] { 200m, 100m }, body.invoiceLines.line.Select(x => ((LineAmountsNormalType)x.Item).lineNetAmountData.lineNetAmount));
            var summary = (SummaryNormalType)body.invoiceSummary.Items[0];
            Assert.Equal(new[] { 300m, 59m }, new[] { summary.invoiceNetAmount, summary.invoiceVatAmount });
            // vatRate.Item is an object, hence the cast; the percentages come back as fractions,
            // so 27 becomes 0.27.
            Assert.Equal(new[] { 0.27m, 0.05m }, summary.summaryByVatRate.Select(x => (decimal)x.vatRate.Item));
        }

        [Fact]
        public void InvoiceAndTransactionQueryFitTheSchemasUnderAnyCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // hu-HU writes decimals with a comma, so any culture-dependent formatting would
            // produce values the schemas reject.
            CultureInfo.CurrentCulture = new CultureInfo("hu-HU");
            try
            {
                var schemas = new XmlSchemaSet();
                // Every xsd in the output folder goes into one set; Validate picks the schema by
                // the root element's namespace.
                foreach (var file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nav-schema"), "*.xsd"))
                    schemas.Add(null, file);
                // Built as ApiFacade.GetTransactions builds it; the software id placeholder gets a valid id first.
                var request = RequestFactory.CreateRequest<QueryTransactionListRequest>("techuser01", "Secret-1", "12345678", "ab-cd12-3456789012345ABCDEFGHIJK");
                request.software.softwareId = "HU12345678-0000001";
                request.page = 1;
                // The interval covers the last 30 days in UTC.
                request.insDate = new DateTimeIntervalParamType { dateTimeFrom = DateTime.UtcNow.AddDays(-30), dateTimeTo = DateTime.UtcNow };
                // Finalise runs before ToXml so that the written request carries its signature.
                request.Finalise();

                foreach (var xml in new[] { ParsedInvoice().ToXml(), request.ToXml() })
                    XDocument.Parse(xml).Validate(schemas, (sender, e) => throw e.Exception);
            }
            finally
            {
                // The culture is restored even after a failed validation, since it is set on the
                // test thread.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
