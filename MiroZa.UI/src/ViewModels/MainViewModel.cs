/*
 * Hosts the main screens as a Caliburn.Micro conductor, creating the invoice, query, settings and
 * about view models lazily and activating one when its flag property is set true. Assigning a
 * TransactionManager hands it to the invoice and query screens and restarts a background loop that
 * probes the NTCA endpoint every ten seconds, publishing availability, response time and a running
 * flag. Saves in SettingsViewModel come up through its events and are passed on as
 * OnApplicationSettingsChange, which the shell answers synchronously by assigning a newly built
 * manager. After each change the two enabled flags are re-announced, because they are computed
 * from the manager's source and the stored credentials.
 */
using Caliburn.Micro;
using MiroZa.ProviderCore;
using MiroZa.ProviderCore.Api;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MiroZa.UI.ViewModels
{
    public class MainViewModel : Conductor<object>
    {
        /// <summary>
        /// Carries which kind of setting changed; subscribers get this view model as sender, so
        /// they can assign a new TransactionManager to it.
        /// </summary>
        public delegate void ApplicationSettingsChangeEventHandler(ApplicationSettingsEventArgs args, MainViewModel sender);
        public event ApplicationSettingsChangeEventHandler OnApplicationSettingsChange;

        /// <summary>
        /// Cancels the status loop started by the last non-null manager assignment; a new source
        /// replaces it on each such assignment.
        /// </summary>
        private CancellationTokenSource ntcaStatusCTS;
        private TransactionManager _transactionManager;
        public TransactionManager TransactionManager
        {
            get { return _transactionManager; }
            // A null value is stored but neither stops the running status loop nor reaches the
            // child screens; only a non-null manager restarts polling and is pushed down.
            set
            {
                _transactionManager = value;
                if (value != null)
                {
                    // if we are already running updates stop.
                    var ntcaUrl = value.ApiMode == ApiMode.Productive ? "https://api.onlineszamla.nav.gov.hu/" : ProviderCore.Properties.Settings.Default.TestServiceAddress;
                    // Cancelling the previous token makes that loop end after its current probe
                    // and wait, instead of calling itself again.
                    if(ntcaStatusCTS != null)
                    {
                        ntcaStatusCTS.Cancel();
                    }
                    ntcaStatusCTS = new CancellationTokenSource();
                    var ct = ntcaStatusCTS.Token;
                    // Runs on the thread pool and is not awaited, so the blocking wait inside the
                    // loop never holds the caller's thread.
                    _ = Task.Run(() => NTCAStatusUpdate(ntcaUrl, ct));

                    // Reading QueryViewModel here creates it on first use, and its constructor
                    // starts a refresh with this manager.
                    QueryViewModel.TransactionManager = value;
                    InvoiceViewModel.TransactionManager = value;
                }
            }
        }

        /// <summary>
        /// With null, as the shell passes when building a manager fails, polling stays off and the
        /// child screens are not created until a manager is assigned.
        /// </summary>
        public MainViewModel(TransactionManager transactionManager = null)
        {
            TransactionManager = transactionManager;

            // The enabled flags are computed from CanUseApi, so bindings are told to read them
            // again.
            NotifyOfPropertyChange("IsSubmitEnabled");
            NotifyOfPropertyChange("IsQueryEnabled");
        }

        /// <summary>
        /// True only when a manager with a data source exists and the credential set for the
        /// current mode (test or productive) passes the checks below; an empty string in any of the
        /// four stored values disables submit and query.
        /// </summary>
        private bool CanUseApi
        {
            get
            {
                if (_transactionManager?.Source == null)
                {
                    return false;
                }

                var settings = Properties.Settings.Default;
                if (RuntimeConfig.IsTest)
                {
                    if (settings.TestTechUserId?.Length == 0 || settings.TestTechUserPassword?.Length == 0 || settings.TestTechUserSignKey?.Length == 0 || settings.TestTechUserExchangeKey?.Length == 0)
                    {
                        return false;
                    }
                }
                else
                {
                    if (settings.TechUserId?.Length == 0 || settings.TechUserPassword?.Length == 0 || settings.TechUserSignKey?.Length == 0 || settings.TechUserExchangeKey?.Length == 0)
                    {
                        return false;
                    }
                }


                return true;
            }
        }

        private bool submit;
        public bool Submit
        {
            get { return submit; }
            set
            {
                // True makes the invoice screen this conductor's active item; false only records
                // the flag, since the switch happens when another screen's property is set true.
                if (value)
                {
                    ActivateItem(InvoiceViewModel);
                }

                submit = value;
            }
        }
        public bool IsSubmitEnabled
        {
            get
            {
                return CanUseApi;
            }
        }

        private bool query;
        public bool Query
        {
            get { return query; }
            set
            {
                if (value)
                {
                    ActivateItem(QueryViewModel);
                }

                query = value;

            }
        }
        public bool IsQueryEnabled
        {
            get
            {
                return CanUseApi;
            }
        }

        private bool settings;
        public bool Settings
        {
            get { return settings; }
            set
            {
                if (value)
                {
                    ActivateItem(SettingsViewModel);
                }

                settings = value;
            }
        }

        private bool about;
        public bool About
        {
            get { return about; }
            set
            {
                if (value)
                {
                    ActivateItem(AboutViewModel);
                }

                about = value;
            }
        }

        private bool ntcaAvailability;
        public bool NtcaAvailability
        {
            get { return ntcaAvailability; }
            set
            {
                ntcaAvailability = value;
                NotifyOfPropertyChange("NtcaAvailability");
            }
        }

        /// <summary>
        /// Milliseconds taken by the last probe that got an answer; 0 after a probe that threw.
        /// </summary>
        private int responseTime;
        public int ResponseTime
        {
            get { return responseTime; }
            set
            {
                responseTime = value;
                NotifyOfPropertyChange("ResponseTime");
            }
        }

        /// <summary>
        /// Created on first read; subscribing here ties the settings screen's save events to the
        /// two handlers below.
        /// </summary>
        private SettingsViewModel settingsViewModel;
        private SettingsViewModel SettingsViewModel
        {
            get
            {
                if (settingsViewModel == null)
                {
                    settingsViewModel = new SettingsViewModel();

                    settingsViewModel.OnTechnicalUserChange += SettingsViewModel_OnTechnicalUserChange;

                    settingsViewModel.OnDataSourceChange += SettingsViewModel_OnDataSourceChange;
                }


                return settingsViewModel;
            }
        }

        private InvoiceViewModel invoiceViewModel;
        private InvoiceViewModel InvoiceViewModel
        {
            get
            {
                if (invoiceViewModel == null)
                {
                    // Built with whatever manager is current at first access; later managers
                    // arrive through the TransactionManager setter.
                    invoiceViewModel = new InvoiceViewModel(TransactionManager);

                    invoiceViewModel.OnInvoicesSent += InvoiceViewModel_OnInvoicesSent;
                }

                return invoiceViewModel;
            }
        }

        /// <summary>
        /// After invoices are sent, the query screen reloads its list in the background.
        /// </summary>
        private void InvoiceViewModel_OnInvoicesSent()
        {
            QueryViewModel.RefreshList();
        }

        private QueryViewModel queryViewModel;
        private QueryViewModel QueryViewModel
        {
            get
            {
                if (queryViewModel == null)
                {
                    // Constructing this screen immediately starts a background refresh.
                    queryViewModel = new QueryViewModel(_transactionManager);
                }

                return queryViewModel;
            }
        }

        private AboutViewModel aboutViewModel;
        public AboutViewModel AboutViewModel
        {
            get
            {
                if (aboutViewModel == null)
                {
                    aboutViewModel = new AboutViewModel();

                }

                return aboutViewModel;
            }
        }

        /// <summary>
        /// Runs after the settings screen saves a data source: points the current manager at the
        /// new source, raises InvoiceSource to the owner, then re-announces the flags that depend
        /// on that source.
        /// </summary>
        private void SettingsViewModel_OnDataSourceChange(SettingsViewModel sender)
        {
            // Without a manager there is none to update; the shell builds one on the event below.
            if (TransactionManager != null)
            {
                TransactionManager.Source = ConverterManager.CurrentApplication?.DataSource;
            }
            OnApplicationSettingsChange?.Invoke(new ApplicationSettingsEventArgs(ApplicationSettingType.InvoiceSource), this);
            NotifyOfPropertyChange("IsSubmitEnabled");
            NotifyOfPropertyChange("IsQueryEnabled");
        }

        private void SettingsViewModel_OnTechnicalUserChange(SettingsViewModel sender)
        {
            // The event is invoked synchronously, so the owner has already assigned a manager
            // built with the new credentials before the flags below are read again.
            OnApplicationSettingsChange?.Invoke(new ApplicationSettingsEventArgs(ApplicationSettingType.TechnicalUser), this);
            NotifyOfPropertyChange("IsSubmitEnabled");
            NotifyOfPropertyChange("IsQueryEnabled");
        }

        /// <summary>
        /// True while a status probe is in flight; cleared in the loop's finally block.
        /// </summary>
        private bool isQueryRunning = false;
        public bool IsQueryRunning 
        { 
            get { return isQueryRunning; } 
            set 
            { 
                isQueryRunning = value; 
                NotifyOfPropertyChange("IsQueryRunning"); 
            } 
        }

        /// <summary>
        /// One probe per call: GET the endpoint, time it, wait ten seconds and call itself again
        /// until ct is cancelled. A 200 OK sets availability true; any other status sets it false
        /// but still records the time; an exception sets false and 0. For example, a 404 answered
        /// in 120 ms gives false and 120.
        /// </summary>
        public async Task NTCAStatusUpdate(string ntcaUrl, CancellationToken ct)
        {
            try
            {
                var client = new HttpClient();
                var stopwatch = Stopwatch.StartNew();

                IsQueryRunning = true;
                var response = await client.GetAsync(ntcaUrl);
                stopwatch.Stop();

                NtcaAvailability = response.StatusCode == System.Net.HttpStatusCode.OK;
                ResponseTime = (int)stopwatch.ElapsedMilliseconds;
            }
            catch (Exception)
            {
                NtcaAvailability = false;
                ResponseTime = 0;
            }
            finally
            {
                IsQueryRunning = false;
                // Blocks the pool thread running this loop for the whole wait; cancellation is not
                // seen during it.
                Thread.Sleep(10000); // wait for 10 sec
            }

            // Checked only here, after the probe and the wait, so a cancelled loop still completes
            // the round it was in.
            if (ct.IsCancellationRequested) return;

            // Each round awaits the next, so the task returned by the first call completes only
            // when the loop stops.
            await NTCAStatusUpdate(ntcaUrl, ct);
        }
    }
}
