/*
 * Root window conductor that shows the welcome screen first and switches to MainViewModel after
 * login. It builds a TransactionManager from stored settings at start-up, passing null when that
 * throws, and builds a new one every time MainViewModel reports a settings change.
 * CreateTransactionManager combines the cache, an optional file-moving post-sync hook and the test
 * or productive credential set.
 */
using Caliburn.Micro;
using MiroZa.C2;
using MiroZa.ProviderCore;
using MiroZa.ProviderCore.Api;
using MiroZa.ProviderCore.Cache;
using MiroZa.ProviderCore.DataConverter;
using MiroZa.ProviderCore.Hooks;
using MiroZa.ProviderCore.Hooks.Abas;
using MiroZa.UI.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;

namespace MiroZa.UI.ViewModels
{
    public class ShellViewModel : Conductor<object>
    {
        private MainViewModel main;
        /// <summary>
        /// The main view model is created up front but activated only in OnLogin.
        /// </summary>
        public ShellViewModel()
        {
            var welcome = new WelcomeViewModel();
            welcome.OnLogin += OnLogin;

            ActivateItem(welcome);

            TransactionManager transactionManager = null;
            try
            {
                transactionManager = CreateTransactionManager();
            }
            catch (Exception ex)
            {
                // The message is shown and the manager stays null, so MainViewModel starts without
                // polling.
                MessageBox.Show(ex.Message);
            }

            main = new MainViewModel(transactionManager);
            main.OnApplicationSettingsChange += OnAppSettingsChange;

        }

        private void OnAppSettingsChange(ApplicationSettingsEventArgs args, MainViewModel sender)
        {
            // Rebuilt from the current settings for either change type; args is not inspected.
            sender.TransactionManager = CreateTransactionManager();
        }

        private void OnLogin(LoginResponse response, object sender)
        {
            // Takes the "cna" entry of the login token's payload as the company name.
            RuntimeConfig.CompanyName = response.token.Payload["cna"];
            var window = GetView() as Window;
            // Appends the company name to the window's existing title.
            window.Title = $"{window.Title} - {RuntimeConfig.CompanyName}";

            ActivateItem(main);
        }

        private TransactionManager CreateTransactionManager()
        {
            ICache cacheLayer = null;
            try
            {
                cacheLayer = CacheFactory.GetCache();
            }
            catch (System.Data.SQLite.SQLiteException ex)
            {
                // A CantOpen error shows a permission message naming the executable's folder; any
                // other SQLite error shows a generic message with the stack trace; both then call
                // Shutdown with exit code 1.
                if (ex.ResultCode == System.Data.SQLite.SQLiteErrorCode.CantOpen)
                {
                    MessageBox.Show(string.Format(Resources.error_sqlite_permission, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))
                        + "\n" + Resources.error_app_shutdown + "\n`" + ex.Message + "`",
                                    MiroZa.UI.Properties.Resources.messagebox_error,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show(Resources.error_sqlite_unknown + "\n" + Resources.error_app_shutdown + "\n\n" + ex.Message + ex.StackTrace,
                                    MiroZa.UI.Properties.Resources.messagebox_error,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error);
                }
                Application.Current.Shutdown(1);
            }

            var hooks = new List<IPostSyncHook>();
            // The MoveInvoiceFile hook is added only when the setting is on and the current data
            // source is a ConverterBase; otherwise the manager gets an empty hook array.
            if (MiroZa.UI.Properties.Settings.Default.MoveToSentInvoices)
            {
                var converterBase = ConverterManager.CurrentApplication?.DataSource as ConverterBase;
                if (converterBase != null)
                {
                    hooks.Add(new MoveInvoiceFile(converterBase));
                }
            }


            TransactionManager transactionManager;
            // The credential set and ApiMode follow RuntimeConfig.IsTest, while the tax number
            // comes from the one shared setting.
            if (!RuntimeConfig.IsTest)
            {
                transactionManager = new TransactionManager(
                    Settings.Default.TechUserId,
                    Settings.Default.TechUserPassword,
                    Settings.Default.TechnicalUserTaxNumber,
                    Settings.Default.TechUserSignKey,
                    Settings.Default.TechUserExchangeKey,
                    cacheLayer,
                    ApiMode.Productive,
                    ConverterManager.CurrentApplication?.DataSource,
                    hooks.ToArray());
            }
            else
            {
                transactionManager = new TransactionManager(
                    Settings.Default.TestTechUserId,
                    Settings.Default.TestTechUserPassword,
                    Settings.Default.TechnicalUserTaxNumber,
                    Settings.Default.TestTechUserSignKey,
                    Settings.Default.TestTechUserExchangeKey,
                    cacheLayer,
                    ApiMode.Test,
                    ConverterManager.CurrentApplication?.DataSource,
                    hooks.ToArray());
            }

            return transactionManager;
        }
    }
}
