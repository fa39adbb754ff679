/*
 * Edits and stores the technical user credentials, the invoice data source and the UI locale in
 * the application settings. Credentials must pass CheckTechUser, a live token exchange, before
 * SaveTechUser is enabled, and any edit of a credential field withdraws that approval. Saving
 * credentials or the data source raises OnTechnicalUserChange or OnDataSourceChange, which
 * MainViewModel forwards so the shell rebuilds the TransactionManager. Credentials are read from
 * and written to the test or productive set depending on RuntimeConfig.IsTest, while the tax
 * number is shared by both.
 */
using Caliburn.Micro;
using MiroZa.ProviderCore.Api;
using MiroZa.UI.Models;
using MiroZa.UI.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace MiroZa.UI.ViewModels
{
    public class SettingsViewModel : Conductor<object>
    {
        public delegate void TechUserChangedEventHandler(SettingsViewModel sender);
        public event TechUserChangedEventHandler OnTechnicalUserChange;

        public delegate void DataSourceChangedEventHandler(SettingsViewModel sender);
        public event DataSourceChangedEventHandler OnDataSourceChange;

        public SettingsViewModel()
        {
            // Loads stored values through the setters first, which also leaves CanSaveTechUser
            // false.
            ResetSettings();

            Applications = new ObservableCollection<ConverterApplication>(ConverterManager.Applications);
            // Preselects the application whose name matches the current one; with no match the
            // selection is null and saving a data source stays disabled.
            SelectedApplication = Applications.FirstOrDefault(x => x.Name == (ConverterManager.CurrentApplication?.Name ?? ""));

            Locales = ((AppLocale[])Enum.GetValues(typeof(AppLocale))).Select(x => x.ToLocale()).ToArray();
            // First requires a locale matching the stored AppLocale.
            SelectedLocale = Locales.First(x => x.AppLocale == Properties.Settings.Default.AppLocale);
        }

        public ObservableCollection<ConverterApplication> Applications { get; set; }

        private ConverterApplication selectedApplication;
        public ConverterApplication SelectedApplication
        {
            get { return selectedApplication; }
            set
            {
                selectedApplication = value;
                if (value != null)
                {
                    // Shows the selected application's own settings view inside this conductor; a
                    // null selection leaves the previous view active.
                    ActiveItem = value?.ViewModel;
                }

                // CanSaveDataSource depends on the selection.
                NotifyOfPropertyChange("CanSaveDataSource");
                NotifyOfPropertyChange("SelectedApplication");
            }
        }

        private string technicalUserIdentifier;
        public string TechnicalUserIdentifier
        {
            get { return technicalUserIdentifier; }
            set
            {
                // Any credential edit withdraws save approval until CheckTechUser succeeds again.
                CanSaveTechUser = false;
                technicalUserIdentifier = value;
                NotifyOfPropertyChange("CanCheckTechUser");
            }
        }

        private string technicalUserPassword;
        public string TechnicalUserPassword
        {
            get { return technicalUserPassword; }
            set
            {
                CanSaveTechUser = false;
                technicalUserPassword = value;
                NotifyOfPropertyChange("CanCheckTechUser");
            }
        }

        private string technicalUserSignatureKey;
        public string TechnicalUserSignatureKey
        {
            get { return technicalUserSignatureKey; }
            set
            {
                CanSaveTechUser = false;
                technicalUserSignatureKey = value;
                NotifyOfPropertyChange("CanCheckTechUser");
            }
        }

        private string technicalUserExchangeKey;
        public string TechnicalUserExchangeKey
        {
            get { return technicalUserExchangeKey; }
            set
            {
                CanSaveTechUser = false;
                technicalUserExchangeKey = value;
                NotifyOfPropertyChange("CanCheckTechUser");
            }
        }

        private string technicalUserTaxNumber;
        public string TechnicalUserTaxNumber
        {
            get { return technicalUserTaxNumber; }
            set
            {
                CanSaveTechUser = false;
                // Keeps at most 8 characters, so "12345678-1-23" becomes "12345678";
                // CanCheckTechUser then requires exactly 8.
                if (value.Length > 8)
                {
                    value = value.Substring(0, 8);
                }
                technicalUserTaxNumber = value;
                NotifyOfPropertyChange("TechnicalUserTaxNumber");
                NotifyOfPropertyChange("CanCheckTechUser");
            }
        }
        public bool CanCheckTechUser
        {
            get
            {
                // A null field makes its ?. comparison false, so every field must be non-empty and
                // the tax number exactly 8 characters.
                if (TechnicalUserIdentifier?.Length > 0 && TechnicalUserPassword?.Length > 0 && TechnicalUserSignatureKey?.Length > 0 && TechnicalUserExchangeKey?.Length > 0 && TechnicalUserTaxNumber?.Length == 8)
                {
                    return true;
                }
                return false;
            }
        }

        public async Task CheckTechUser()
        {
            // The mode follows RuntimeConfig.IsTest, so the check runs against the same
            // environment the saved credentials will be used in.
            var api = new ApiFacade(TechnicalUserIdentifier, TechnicalUserPassword, TechnicalUserTaxNumber, TechnicalUserSignatureKey, TechnicalUserExchangeKey, RuntimeConfig.IsTest ? ApiMode.Test : ApiMode.Productive);

            try
            {
                // Success means a decrypted exchange token came back; a null response or token is
                // turned into an exception so both failures share the error dialog and keep saving
                // disabled.
                var response = await api.ExchangeToken();
                if (response?.DecryptedExchangeToken != null)
                {
                    CanSaveTechUser = true;
                    MessageBox.Show(
                        MiroZa.UI.Properties.Resources.settings_tech_user_check_success,
                        MiroZa.UI.Properties.Resources.messagebox_success,
                        MessageBoxButton.OK);
                }
                else
                {
                    throw new Exception(MiroZa.UI.Properties.Resources.settings_tech_user_check_error);
                }
            }
            catch (Exception ex)
            {
                CanSaveTechUser = false;

                MessageBox.Show(
                        ex.Message,
                        MiroZa.UI.Properties.Resources.messagebox_error,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
            }
        }

        private bool canSaveTechUser;
        public bool CanSaveTechUser
        {
            get { return canSaveTechUser; }
            set
            {
                canSaveTechUser = value;
                NotifyOfPropertyChange("CanSaveTechUser");
            }
        }

        public void SaveTechUser()
        {
            // A 128-character value is stored as is, the length GetHash produces; anything else is
            // hashed. Because ResetSettings loads the stored hash back into this field, saving
            // again without retyping keeps the same hash instead of hashing it twice.
            var password = TechnicalUserPassword?.Length == 128 ? TechnicalUserPassword : GetHash(TechnicalUserPassword);

            if (RuntimeConfig.IsTest)
            {
                Properties.Settings.Default.TestTechUserId = TechnicalUserIdentifier;
                Properties.Settings.Default.TestTechUserPassword = password;
                Properties.Settings.Default.TestTechUserSignKey = TechnicalUserSignatureKey;
                Properties.Settings.Default.TestTechUserExchangeKey = TechnicalUserExchangeKey;
            }
            else
            {
                Properties.Settings.Default.TechUserId = TechnicalUserIdentifier;
                Properties.Settings.Default.TechUserPassword = password;
                Properties.Settings.Default.TechUserSignKey = TechnicalUserSignatureKey;
                Properties.Settings.Default.TechUserExchangeKey = TechnicalUserExchangeKey;
            }

            // One tax number serves both modes.
            Properties.Settings.Default.TechnicalUserTaxNumber = TechnicalUserTaxNumber;
            Properties.Settings.Default.Save();
            // Raised after Save, so listeners rebuilding from settings see the new values.
            OnTechnicalUserChange?.Invoke(this);
        }

        /// <summary>
        /// Reloads all fields from stored settings, discarding unsaved edits; going through the
        /// setters also clears CanSaveTechUser.
        /// </summary>
        public void ResetSettings()
        {

            if (RuntimeConfig.IsTest)
            {
                TechnicalUserIdentifier = Properties.Settings.Default.TestTechUserId;
                TechnicalUserPassword = Properties.Settings.Default.TestTechUserPassword;
                TechnicalUserSignatureKey = Properties.Settings.Default.TestTechUserSignKey;
                TechnicalUserExchangeKey = Properties.Settings.Default.TestTechUserExchangeKey;
            }
            else
            {
                TechnicalUserIdentifier = Properties.Settings.Default.TechUserId;
                TechnicalUserPassword = Properties.Settings.Default.TechUserPassword;
                TechnicalUserSignatureKey = Properties.Settings.Default.TechUserSignKey;
                TechnicalUserExchangeKey = Properties.Settings.Default.TechUserExchangeKey;
            }

            TechnicalUserTaxNumber = Properties.Settings.Default.TechnicalUserTaxNumber;

            MoveToSentInvoices = Properties.Settings.Default.MoveToSentInvoices;

            // Of these setters only the tax number's raises its own change, so the four others are
            // announced here.
            NotifyOfPropertyChange("TechnicalUserIdentifier");
            NotifyOfPropertyChange("TechnicalUserPassword");
            NotifyOfPropertyChange("TechnicalUserSignatureKey");
            NotifyOfPropertyChange("TechnicalUserExchangeKey");
            NotifyOfPropertyChange("TechnicalUserTaxNumber");
        }

        public bool CanSaveDataSource
        {
            get
            {
                return this.SelectedApplication != null;
            }
        }
        public void SaveDataSource()
        {
            // Needs a selection, which CanSaveDataSource guarantees for the action.
            // MoveToSentInvoices is stored with the source because the shell reads it when
            // choosing the manager's hooks.
            Properties.Settings.Default.DataSourceApp = this.SelectedApplication.Name;
            Properties.Settings.Default.DataSourceAppSettings = this.SelectedApplication.SettingsJson();
            Properties.Settings.Default.MoveToSentInvoices = MoveToSentInvoices;
            Properties.Settings.Default.Save();
            OnDataSourceChange?.Invoke(this);
        }

        /// <summary>
        /// SHA-512 of the UTF-8 bytes written as uppercase hex: 64 bytes give 128 characters, a
        /// byte 0x0A becoming "0A".
        /// </summary>
        private static string GetHash(string original)
        {
            var original_bytes = Encoding.UTF8.GetBytes(original);
            byte[] hashValue;
            using (SHA512Managed sha512 = new SHA512Managed())
            {
                hashValue = sha512.ComputeHash(original_bytes);
            }

            string hash = string.Join("", hashValue.Select(x => x.ToString("x2")));

            return hash.ToUpper();
        }

        public Locale[] Locales { get; set; }

        private Locale selectedLocale;
        public Locale SelectedLocale
        {
            get { return selectedLocale; }
            set
            {
                selectedLocale = value;
                NotifyOfPropertyChange("SelectedLocale");
            }
        }

        private bool moveToSentInvoices;
        public bool MoveToSentInvoices
        {
            get { return moveToSentInvoices; }
            set
            {
                moveToSentInvoices = value;
                NotifyOfPropertyChange("MoveToSentInvoices");
            }
        }

        /// <summary>
        /// Stores only the locale and confirms with a message box.
        /// </summary>
        public void SaveGeneralSettings()
        {
            Properties.Settings.Default.AppLocale = this.SelectedLocale.AppLocale;
            Properties.Settings.Default.Save();
            MessageBox.Show(
                MiroZa.UI.Properties.Resources.settings_locale_saved,
                MiroZa.UI.Properties.Resources.messagebox_success,
                MessageBoxButton.OK,
                MessageBoxImage.Information);
        }
    }
}
