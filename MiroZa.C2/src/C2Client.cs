/*
 * Wraps the account and update service. It picks a base address by connection mode and probes it
 * once without waiting. It then handles login, a timed token check, edits to user data, and
 * fetching update packages. Every request goes through one HttpClient shared by all instances, so
 * the bearer header that Login sets applies to every later call from any instance, and calls made
 * before Login carry no authorization header. Login also starts the validator, and Logout stops it
 * by cancelling the token source the two share.
 */
using MiroZa.Net.Http;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace MiroZa.C2
{

    public class C2Client : IC2Client
    {
        public Uri BaseUri { get; private set; }
        public JWT Token { get; private set; }
        public IValidator Validator { get; private set; }
        public bool IsAvailable { get; private set; }
        public string Software { get; private set; }

        /// <summary>
        /// Static, so its default headers, including the authorization header, are shared across
        /// every C2Client.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();
        private static readonly string AuthHeader = "authorization";

        /// <summary>
        /// Source of the cancellation token handed to the default validator; it is replaced on each
        /// successful login that returns a token.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();

        public C2Client(string software, ConnectionMode connectionMode = ConnectionMode.Live)
        {
            this.Software = software;
            // Not awaited: the constructor may return before the status check ends, so IsAvailable
            // can read false while a check is still in flight.
            InitAsync(connectionMode);
        }

        private async void InitAsync(ConnectionMode connectionMode)
        {
            switch (connectionMode)
            {
                case ConnectionMode.Live:
                    this.BaseUri = new Uri("https://auth.vendor.example/api/");
                    break;
                case ConnectionMode.Test:
                    // The test address is read from the application's settings rather than fixed
                    // in code.
                    this.BaseUri = new Uri(Properties.Settings.Default.TestAddress);
                    break;
                default:
                    throw new NotImplementedException();
            }

            try
            {
                await CheckApiStatus();
            }
            catch (Exception)
            {
                // Nothing awaits this check: a service it can't reach leaves the client unavailable.
                IsAvailable = false;
            }
        }

        public async Task<bool> CheckApiStatus()
        {
            // Any success status marks the service available; the body is awaited but its content
            // plays no part in the result.
            HttpResponse res = (await Client.Get(this.BaseUri, new MediaTypeWithQualityHeaderValue("text/html", 1d))
                .Send(HttpCompletionOption.ResponseContentRead, null)) as HttpResponse;

            await res.Response;
            if (!res.IsSuccess)
            {
                IsAvailable = false;
                return IsAvailable;
            }

            IsAvailable = true;
            return IsAvailable;
        }

        public async Task<LoginResponse> Login(LoginRequest request, IValidator validator = null)
        {
            // A request converted from a tuple has no software name, so the client's own name is
            // filled in.
            if (String.IsNullOrWhiteSpace(request.software))
                request.software = this.Software;

            HttpResponse res = (await Client.PostJson(GetUri(nameof(Login)), request)
                .Send(HttpCompletionOption.ResponseContentRead, null)) as HttpResponse;

            // The message holds the status name, its number and the response body, for example
            // "Unauthorized (401)" followed by the body on the next line.
            if (!res.IsSuccess)
                throw new System.Security.Authentication.AuthenticationException($"{res.StatusCode} ({(int)res.StatusCode}){Environment.NewLine}{await res.Response}");

            LoginResponse response = await res.GetResponse<LoginResponse>();
            this.Token = response.token;

            // Removing the old header first keeps a second login from sending two authorization
            // values.
            if (Client.DefaultRequestHeaders.Contains(AuthHeader))
                Client.DefaultRequestHeaders.Remove(AuthHeader);

            // With no token the client is left without an authorization header, and no new
            // validator is started.
            if (this.Token == null)
                return response;

            // ToString gives the raw token text, so the header reads "Bearer " followed by the
            // token.
            Client.DefaultRequestHeaders.Add(AuthHeader, $"Bearer {this.Token.ToString()}");

            // Stops an earlier login's validator; the new one gets a token that no logout has cancelled.
            _cts.Cancel();
            _cts = new CancellationTokenSource();
            if (validator == null)
                this.Validator = new Validator(this, 30, _cts.Token, (ex) =>
                {
                    System.Diagnostics.Trace.WriteLine("");
                    System.Diagnostics.Trace.WriteLine($"{ex.GetType()} - {ex.Message}");
                    System.Diagnostics.Trace.WriteLine("");
                });
            else this.Validator = validator;

            this.Validator.Start();

            return response;
        }

        public async Task Logout(LogoutRequest request)
        {
            Uri uri = GetUri(nameof(Logout));
            await Client.Post(uri, new MediaTypeWithQualityHeaderValue("application/json", 1d)).Send(HttpCompletionOption.ResponseContentRead, null);
            // Cancelling ends the validator's loop at its current wait or before its next check.
            _cts.Cancel();
        }

        public async Task ValidateToken(TokenValidationRequest request)
        {
            HttpResponse res = (await Client.PostJson(GetUri(nameof(ValidateToken)), request)
                .Send(HttpCompletionOption.ResponseContentRead, null)) as HttpResponse;

            if (!res.IsSuccess)
            {

                // Only 401 becomes a TokenValidationException carrying the current token text; any
                // other failure is a plain Exception with status and body, and the Validator
                // passes either kind to its callback.
                if(res.StatusCode == HttpStatusCode.Unauthorized)
                    throw new TokenValidationException("The token is not valid...", Token.ToString());

                throw new Exception($"{res.StatusCode} ({(int)res.StatusCode}) {await res.Response}");
            }
        }

        public async Task UpdateInfo(UpdateInfoRequest request)
        {
            // GetUri lowercases this explicit path just as it does caller names, giving
            // .../api/users/info.
            HttpResponse res = (await Client.PutJson(GetUri("users/info"), request)
                .Send(HttpCompletionOption.ResponseContentRead, null)) as HttpResponse;

            if (!res.IsSuccess)
            {
                throw new RequestFailedException(res.StatusCode, await res.Response);
            }
        }

        public async Task UpdateSettings(UpdateSettingsRequest request)
        {
            IHttpResponse res = (await Client.PutJson(GetUri("users/settings"), request)
                .Send(HttpCompletionOption.ResponseContentRead, null));

            if (!res.IsSuccess)
            {
                // Unlike UpdateInfo, the message carries only the status, not the response body.
                throw new RequestFailedException(res.StatusCode);
            }
        }

        public async Task<VersionResponse> GetLatestVersion(VersionRequest request)
        {
            // Uses the client's Software, not request.software: Software "App" with Build.Stable
            // gives "software/App/stable", which GetUri lowercases into
            // .../updates/versions/software/app/stable.
            string extension = $"software/{Software}/{request.build.ToStr()}";
            HttpResponse res = (await Client.Get(GetUri($"updates/versions/{extension}"), new MediaTypeWithQualityHeaderValue("application/json", 1d))
                .Send(HttpCompletionOption.ResponseContentRead, null)) as HttpResponse;

            if (res.IsSuccess)
            {
                return await res.GetResponse<VersionResponse>();
            }

            throw new RequestFailedException(res.StatusCode, await res.Response);
        }

        public async Task<bool> IsUpToDate(IsUpToDateRequest request)
        {
            VersionResponse res = await GetLatestVersion(new VersionRequest() { build = request.Build, software = this.Software });
            // An exact, case-sensitive string match, so "1.2" and "1.2.0" count as different.
            return request.Version == res.version;
        }

        public async Task<UpdateDownloader> Update(UpdateRequest request)
        {
            // The path is updates/{software}, plus "/build" only when a build is given; JsonIgnore
            // keeps both out of the posted body.
            IHttpResponse res = (await Client.PostJson(GetUri($"updates/{request.software}" + (String.IsNullOrEmpty(request.build) ? "" : "/" + request.build)), request)
                .Accept(new MediaTypeWithQualityHeaderValue("application/octet-stream"))
                .Send(HttpCompletionOption.ResponseHeadersRead, null));

            // A success that does not come back as a file response is still thrown as a failure.
            if (res is HttpFileResponse && res.IsSuccess)
            {
                // Building the downloader opens the progress window when a WPF application is
                // running.
                return new UpdateDownloader(new UpdateResponse() { 
                    FileStream = ((HttpFileResponse)res).FileStream 
                });
            }
            else throw new RequestFailedException(res.StatusCode);
        }


        /// <summary>
        /// Appends the lowercased caller name to the base path: with base .../api/, a call from
        /// Login gives .../api/login. A relative path passed in place of the caller name is
        /// appended the same way.
        /// </summary>
        private Uri GetUri([System.Runtime.CompilerServices.CallerMemberName] string caller = null)
        {
            UriBuilder ub = new UriBuilder(this.BaseUri);
            ub.Path += caller.ToLower();
            return ub.Uri;
        }
    }

}
