using System;
using System.IO;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using MiroZa.C2;
using VendorService;
using Xunit;

namespace MiroZa.Tests
{
    // Vendor client (C2Client) against the vendor service stand-in, started per test on a free port.
    // C2Client.Update is not tested: it creates an UpdateDownloader, whose WPF field type can't load under Mono.
    [Collection("TestServiceAddress")]
    public class C2ClientTests : IDisposable
    {
        /// <summary>
        /// A new random folder for each test, because xUnit creates a new instance of the class for
        /// every test; Dispose deletes it.
        /// </summary>
        private readonly string updates = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly VendorServer server;
        private readonly C2Client client;

        public C2ClientTests()
        {
            Directory.CreateDirectory(Path.Combine(updates, "DataProvider", "stable"));
            foreach (var version in new[] { "1.2.0", "1.10.0", "1.9.5" })
                File.WriteAllBytes(Path.Combine(updates, "DataProvider", "stable", version + ".zip"), new byte[] { 80, 75, 5, 6 });
            server = new VendorServer(0, new[] { new User { Name = "demo", Password = "secret1", Company = "Demo Kft" } }, updates);
            server.Start();
            // Settings.Default is static and shared across the process. The Collection attribute
            // stops the tests in this collection from running in parallel while each one rewrites
            // the setting.
            C2.Properties.Settings.Default["TestAddress"] = server.BaseAddress;
            client = new C2Client("DataProvider", ConnectionMode.Test);
        }

        public void Dispose()
        {
            // The client's start-up check runs unawaited; it ends before the stand-in stops.
            SpinWait.SpinUntil(() => client.IsAvailable, 5000);
            server.Stop();
            Directory.Delete(updates, true);
        }

        // Signs in without the background validator (a cancelled one), so no pool thread sleeps after the test.
        private Task<LoginResponse> Login(string password = "secret1") =>
            client.Login(("demo", password), new Validator(client, 0, new CancellationToken(true), null));

        [Fact]
        public async Task Login_TokenCarriesCompanyName()
        {
            LoginResponse response = await client.Login(("demo", "secret1"));

            Assert.Equal("Demo Kft", response.token.Payload["cna"]);
            Assert.Same(response.token, client.Token);
        }

        [Fact]
        public async Task ValidateToken_AcceptsTheIssuedToken()
        {
            await Login();

            await client.ValidateToken(new TokenValidationRequest());
        }

        [Fact]
        public async Task Logout_TokenNoLongerValidates()
        {
            await Login();
            await client.Logout(new LogoutRequest());

            await Assert.ThrowsAsync<TokenValidationException>(() => client.ValidateToken(new TokenValidationRequest()));

            // The validator's task runs until its loop ends: here the callback stops it at the second failed check.
            int failures = 0;
            var cts = new CancellationTokenSource();
            var validator = new Validator(client, 1, cts.Token, e => { if (e is TokenValidationException && ++failures == 2) cts.Cancel(); });
            validator.Start();
            await validator.ValidatorTask;
            Assert.Equal(2, failures);
        }

        [Fact]
        public void UnreachableService_ClientIsUnavailable()
        {
            // Nothing listens there: the start-up check fails, and must not throw where no caller can catch it.
            C2.Properties.Settings.Default["TestAddress"] = "http://127.0.0.1:1/api/";

            // The next test's constructor sets TestAddress back to a live server, so this change
            // does not carry over.
            Assert.False(new C2Client("DataProvider", ConnectionMode.Test).IsAvailable);
        }

        [Fact]
        public async Task UpdateInfoAndSettings_AreKeptForTheNextLogin()
        {
            await Login();
            await client.UpdateSettings(new UpdateSettingsRequest() { settings = "{\"lang\":\"hu\"}" });
            await client.UpdateInfo(new UpdateInfoRequest() { name = "Demo", password = "secret2", password_confirm = "secret2" });

            LoginResponse response = await Login("secret2");

            Assert.Equal("{\"lang\":\"hu\"}", response.settings);
        }

        [Fact]
        public async Task LatestVersion_AndUpToDate()
        {
            Assert.Equal("1.10.0", (await client.GetLatestVersion(new VersionRequest() { build = Build.Stable })).version);
            // 1.10.0 is the latest version, so it counts as up to date; 1.9.5 is older, so it does
            // not.
            Assert.True(await client.IsUpToDate(new IsUpToDateRequest() { Build = Build.Stable, Version = "1.10.0" }));
            Assert.False(await client.IsUpToDate(new IsUpToDateRequest() { Build = Build.Stable, Version = "1.9.5" }));
        }

        [Fact]
        public async Task WrongPassword_ThrowsAuthenticationException()
        {
            await Assert.ThrowsAsync<AuthenticationException>(() => Login("wrong"));
        }

        [Fact]
        public async Task FailedRequests_ThrowRequestFailedException()
        {
            await Login();
            await client.Logout(new LogoutRequest());

            await Assert.ThrowsAsync<RequestFailedException>(() => client.UpdateInfo(new UpdateInfoRequest() { name = "Demo" }));
            await Assert.ThrowsAsync<RequestFailedException>(() => client.UpdateSettings(new UpdateSettingsRequest() { settings = "{}" }));
            await Assert.ThrowsAsync<RequestFailedException>(() => client.GetLatestVersion(new VersionRequest() { build = Build.PreRelease }));
        }
    }
}
