/*
 * Tests the UI view models on paths that touch no WPF type. They cover saving the technical user
 * and the data source, submitting and querying invoices against a local stub service, building
 * status lists, and polling the service's availability. Saves go to process-wide settings, and
 * Dispose undoes them after each test. The xUnit collection keeps these tests from running in
 * parallel with others in the same collection, because the submit test changes the shared
 * TestServiceAddress setting.
 */
using MiroZa.ProviderCore;
using MiroZa.ProviderCore.Api;
using MiroZa.ProviderCore.DataConverter;
using MiroZa.ProviderCore.Models;
using MiroZa.UI;
using MiroZa.UI.Models;
using MiroZa.UI.Properties;
using MiroZa.UI.ViewModels;
using Nav.Gov.Hu.OSA;
using NavStub;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace MiroZa.Tests
{
    // The UI's view models on their paths that touch no WPF type (WPF does not run under Mono). What they save goes
    // to the user's settings store and is reset after each test.
    [Collection("TestServiceAddress")]
    public class UITests : IDisposable
    {
        /// <summary>
        /// SHA-512 gives 64 bytes, which print as 128 uppercase hex characters. That is the length
        /// the save step keeps as an already hashed password.
        /// </summary>
        private static string Hash(string text) => string.Concat(SHA512.Create().ComputeHash(Encoding.UTF8.GetBytes(text)).Select(x => x.ToString("X2")));

        public void Dispose()
        {
            // Reset restores the UI settings' defaults. Reload throws away unsaved provider
            // changes, such as the stub address set by the submit test.
            Settings.Default.Reset();
            ProviderCore.Properties.Settings.Default.Reload();
        }

        /// <summary>
        /// Builds the keys from the id, so each user's saved keys can be told apart in the
        /// assertions.
        /// </summary>
        private static void EnterTechUser(SettingsViewModel settings, string id, string password, string taxNumber)
        {
            settings.TechnicalUserIdentifier = id;
            settings.TechnicalUserPassword = password;
            settings.TechnicalUserSignatureKey = id + "-sign";
            settings.TechnicalUserExchangeKey = id + "-exchange";
            settings.TechnicalUserTaxNumber = taxNumber;
        }

        [Fact]
        public void SaveTechUserKeepsTestAndLiveApartAndHashesThePassword()
        {
            var settings = new SettingsViewModel();
            // Counts OnTechnicalUserChange raises. Each save raises it once, so two saves give 2.
            var changes = 0;
            settings.OnTechnicalUserChange += x => changes++;

            EnterTechUser(settings, "test-user", "secret", "12345678");
            // A tax number edited after a successful check needs a new check before saving.
            settings.CanSaveTechUser = true;
            settings.TechnicalUserTaxNumber = "11111111";
            Assert.False(settings.CanSaveTechUser);
            settings.TechnicalUserTaxNumber = "12345678";
            // With IsTest as loaded, this save writes to the Test* settings.
            settings.SaveTechUser();
            // IsTest false sends the next save to the live settings.
            Settings.Default["IsTest"] = false;
            // The password is already a 128-character hash. The ten-digit tax number shows the
            // cut: "8765432199" becomes "87654321".
            EnterTechUser(settings, "live-user", Hash("other"), "8765432199");
            settings.SaveTechUser();

            Assert.Equal(2, changes);
            Assert.Equal(("test-user", Hash("secret"), "test-user-sign", "test-user-exchange"), (Settings.Default.TestTechUserId,
                Settings.Default.TestTechUserPassword, Settings.Default.TestTechUserSignKey, Settings.Default.TestTechUserExchangeKey));
            // A 128-character password is taken as a stored hash and kept; the tax number is cut to 8 characters.
            Assert.Equal(("live-user", Hash("other"), "live-user-sign"), (Settings.Default.TechUserId, Settings.Default.TechUserPassword, Settings.Default.TechUserSignKey));
            // There is only one tax number setting, so the live save overwrote the test user's.
            Assert.Equal("87654321", Settings.Default.TechnicalUserTaxNumber);

            // The next start reads the saved values back (IsTest is the application's again), and saving them anew
            // does not hash the password twice.
            Settings.Default.Reload();
            var reloaded = new SettingsViewModel();
            Assert.Equal(("test-user", "87654321"), (reloaded.TechnicalUserIdentifier, reloaded.TechnicalUserTaxNumber));
            Assert.False(reloaded.CanSaveTechUser);
            reloaded.SaveTechUser();
            // The stored value is a 128-character hash, so the second save keeps it unchanged.
            Assert.Equal(Hash("secret"), Settings.Default.TestTechUserPassword);
        }

        [Fact]
        public void SaveDataSourceGivesTheProgramTheConverterWithItsSettings()
        {
            // The main screen's settings, with no manager built (the shell then builds one on the change).
            var main = new MainViewModel();
            var changes = 0;
            main.OnApplicationSettingsChange += (args, sender) => changes++;
            // The property is non-public, so it is read by reflection. If it is renamed,
            // GetProperty returns null and GetValue throws.
            var settings = (SettingsViewModel)typeof(MainViewModel).GetProperty("SettingsViewModel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            Assert.Null(settings.SelectedApplication);
            Assert.False(settings.CanSaveDataSource);
            Assert.Null(ConverterManager.CurrentApplication);

            settings.SelectedApplication = settings.Applications.Single(x => x.Name == "ABAS ERP");
            // Choosing an application makes ActiveItem that application's own settings view model.
            var abasSettings = Assert.IsType<AbasERPSettingsViewModel>(settings.ActiveItem);
            abasSettings.BaseDirectory = Path.GetTempPath();
            abasSettings.SupplierName = "Szállító Kft.";
            // A new view model must already hold these tax number and address objects, since the
            // test sets fields on them.
            abasSettings.SupplierTaxNumber.taxpayerId = "12345678";
            abasSettings.SupplierAddress.city = "Budapest";
            settings.MoveToSentInvoices = true;
            // Saving builds the converter and installs it as ConverterManager.CurrentApplication.
            settings.SaveDataSource();

            var abas = Assert.IsType<AbasERP>(ConverterManager.CurrentApplication.DataSource);
            Assert.Equal(Path.GetTempPath(), abas.BaseDirectory);
            Assert.Equal(("12345678", "Szállító Kft."), (abas.SupplierInfo.supplierTaxNumber.taxpayerId, abas.SupplierInfo.supplierName));
            // Only the city was entered, yet the saved simple address also carries country code
            // HU.
            var address = Assert.IsType<SimpleAddressType>(abas.SupplierInfo.supplierAddress.Item);
            Assert.Equal(("HU", "Budapest"), (address.countryCode, address.city));
            Assert.True(Settings.Default.MoveToSentInvoices);
            Assert.Equal(1, changes);
            // A fresh view model reads the chosen application back from the settings.
            Assert.Equal("ABAS ERP", new SettingsViewModel().SelectedApplication.Name);
        }

        [Fact]
        public async Task SubmitSendsTheChosenInvoicesAndQueryListsThem()
        {
            // Registers a user with password, signature key, exchange key and tax number. The
            // provider below must present the same values.
            var service = new NavService();
            service.AddUser("user", "secret", "sign-key", "exchange-key-16c", "12345678");
            service.Start();
            try
            {
                // Points the provider at the stub. Dispose reloads the provider settings to undo
                // this.
                ProviderCore.Properties.Settings.Default["TestServiceAddress"] = service.BaseAddress.ToString();
                var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(dir);
                foreach (var number in new[] { "R-1", "R-2" })
                {
                    // Each file has an H header line and a T item line. The test expects them to
                    // yield net 200 and VAT 54.
                    File.WriteAllLines(Path.Combine(dir, $"INVOICE{number}.csv"), new[]
                    {
                        $"H;{number};Vevő Kft;1111;Fő utca 1;Budapest;87654321-2-41;31.12.2020;30.12.2020;;Banküberweisung;Papier;HUF;1;;",
                        "T;1;Schraube;2;Stück;254;127;27"
                    });
                }
                // The supplier tax number matches the one registered with the stub.
                var source = new AbasERP(dir) { SupplierInfo = new SupplierInfoType { supplierTaxNumber = new TaxNumberType { taxpayerId = "12345678" } } };
                // The password is passed as its hash, the same form the saved settings hold.
                var manager = new TransactionManager("user", Hash("secret"), "12345678", "sign-key", "exchange-key-16c", null, ApiMode.Test, source);
                var submit = new InvoiceViewModel(manager);
                var sent = 0;
                submit.OnInvoicesSent += () => sent++;

                await submit.RefreshList();
                Assert.Equal(new[] { "R-1", "R-2" }, submit.Invoices.Select(x => x.Invoice.invoiceNumber).OrderBy(x => x));
                var chosen = submit.Invoices.Single(x => x.Invoice.invoiceNumber == "R-1");
                Assert.Equal((200m, 54m), (chosen.NetAmount.Value, chosen.VatAmount.Value));
                chosen.IsSelected = true;
                // Only the selected invoice is sent. Afterwards it leaves the list, OnInvoicesSent
                // fires once and IsBusy is false again.
                await submit.SendInvoices();

                Assert.Equal(1, sent);
                Assert.False(submit.IsBusy);
                Assert.Equal("R-2", Assert.Single(submit.Invoices).Invoice.invoiceNumber);

                var query = new QueryViewModel(manager);
                // The query reads the sent invoice back from the stub, with its final status and a
                // transaction id.
                await query.RefreshInvoices();
                var status = Assert.Single(query.Invoices);
                Assert.Equal(("R-1", InvoiceStatusType.DONE, 200.0), (status.InvoiceNumber, status.Status, status.NetAmount));
                Assert.NotEmpty(status.TransactionId);
                Assert.False(query.IsRefreshing);
            }
            finally
            {
                service.Stop();
            }
        }

        [Fact]
        public void GetStatusesSkipsUnknownTransactionsPutsTheNewestFirstAndJoinsTheMessages()
        {
            // Builds done invoices dated by the given day, so the day sets the order.
            Invoice Sent(string number, int day) => new Invoice(number, InvoiceStatusType.DONE, 1, null, null, new DateTime(2021, 3, day), null);
            var aborted = new Invoice("R-3", InvoiceStatusType.ABORTED, 2,
                new[] { new BusinessValidationResultType { message = "b1" }, new BusinessValidationResultType { message = "b2" } },
                new[] { new TechnicalValidationResultType { message = "t1" } }, new DateTime(2021, 3, 3), null);

            // "UNKNOWN" would put R-9, dated day 9, first. It is absent from the result, so that
            // transaction is skipped.
            var statuses = InvoiceStatus.GetStatuses(new[]
            {
                new Transaction("T1", new[] { Sent("R-1", 1), aborted }),
                new Transaction("UNKNOWN", new[] { Sent("R-9", 9) }),
                new Transaction("T2", new[] { Sent("R-2", 2) }),
            });

            // Newest first: R-3 (day 3), R-2 (day 2), R-1 (day 1). Each status keeps the id of the
            // transaction it came from.
            Assert.Equal(new[] { "R-3", "R-2", "R-1" }, statuses.Select(x => x.InvoiceNumber));
            Assert.Equal(new[] { "T1", "T2", "T1" }, statuses.Select(x => x.TransactionId));
            // Each header is followed by ":\n" and its messages joined with ",\n". The technical
            // block follows the business block with no separator.
            Assert.Equal(Resources.query_business_messages + ":\nb1,\nb2" + Resources.query_tech_messages + ":\nt1", statuses[0].ValidationMessages);
            // An invoice with no messages gives an empty string, not null.
            Assert.Equal("", statuses[1].ValidationMessages);
        }

        [Fact]
        public async Task StatusPollTellsWhetherTheServiceAnswers()
        {
            // Port 0 lets the system pick a free port. Stopping the listener leaves that port with
            // nothing listening, for the down case.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var closedPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var service = new NavService();
            service.Start();
            try
            {
                var up = new MainViewModel();
                var down = new MainViewModel();
                // The tokens are cancelled already, so each poll makes one request and returns after its 10 s wait.
                await Task.WhenAll(
                    Task.Run(() => up.NTCAStatusUpdate(service.BaseAddress.ToString(), new CancellationToken(true))),
                    Task.Run(() => down.NTCAStatusUpdate($"http://127.0.0.1:{closedPort}/", new CancellationToken(true))));

                Assert.True(up.NtcaAvailability);
                Assert.False(down.NtcaAvailability);
                // An unreachable service reports a response time of 0.
                Assert.Equal(0, down.ResponseTime);
                Assert.False(up.IsQueryRunning);
            }
            finally
            {
                service.Stop();
            }
        }
    }
}
