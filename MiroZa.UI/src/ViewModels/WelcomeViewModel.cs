/*
 * Holds the state of the login screen. It preloads a remembered username and a password decrypted
 * with Windows DPAPI for the current user. Login becomes possible when no login is running and
 * both fields have at least five characters, and the credentials then go to a C2Client. On a
 * response carrying a token it saves or clears the remembered credentials and raises OnLogin. Any
 * exception is shown in a message box.
 */
namespace MiroZa.UI.ViewModels
{
    using System;
    using System.Resources;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows;

    using C2;

    using Caliburn.Micro;

    public class WelcomeViewModel : Screen
    {
        public delegate void OnLoginEvent(LoginResponse response, object sender);

        private C2Client c2Client;
        private string username;
        private string password;
        private bool loggingIn;

        public event OnLoginEvent OnLogin;

        public WelcomeViewModel()
        {
            this.LoggingIn = false;
            try
            {
                // If construction throws, the message only goes to the console and c2Client stays
                // null, so a later Login call ends in the catch block and shows that error in a
                // message box.
                this.c2Client = new C2Client("DataProvider", C2.ConnectionMode.Test);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            bool userNameSet = false, userPasswordSet = false;
            if (Properties.Settings.Default.Username?.Length > 0)
            {
                this.Username = Properties.Settings.Default.Username;
                userNameSet = true;
            }

            if (Properties.Settings.Default.Password?.Length > 0)
            {
                // A stored value that is not DPAPI-protected base64 comes back unchanged; see
                // UnprotectPassword.
                this.Password = UnprotectPassword(Properties.Settings.Default.Password);
                userPasswordSet = true;
            }

            // RememberMe starts ticked only when both values were stored, which matches Login
            // saving or clearing them together.
            if (userNameSet && userPasswordSet)
            {
                this.RememberMe = true;
            }
        }

        #region Props
        public string Username
        {
            get => username;
            set
            {
                username = value;
                // Each of these setters raises a notification for CanLogin, so controls bound to
                // it re-evaluate after every keystroke or state change.
                this.NotifyOfPropertyChange(nameof(CanLogin));
            }
        }

        public string Password
        {
            get => password;
            set
            {
                password = value;
                this.NotifyOfPropertyChange(nameof(CanLogin));
            }
        }


        public bool CanLogin
        {
            // A null field counts as too short, because a lifted comparison with null is false;
            // for example, a five-letter username with a four-letter password stays false until
            // the fifth password character.
            get => LoggingIn == false &&
                    Username?.Length >= 5 &&
                    Password?.Length >= 5;
        }

        public bool LoggingIn
        {
            get => loggingIn; set
            {
                loggingIn = value;
                this.NotifyOfPropertyChange(nameof(CanLogin));
            }
        }

        public bool RememberMe { get; set; }

        #endregion

        #region Methods

        public void KeyUpSubmit(System.Windows.Input.KeyEventArgs args)
        {
            // Enter starts a login only where the Login button could, so not while one is running.
            if (args.Key == System.Windows.Input.Key.Return && CanLogin)
            {
                // Not awaited; Login shows its own errors.
                this.Login();
            }
        }


        public async Task Login()
        {
            var request = new LoginRequest()
            {
                username = Username,
                password = Password,
                software = "DataProvider"
            };

            try
            {
                // LoggingIn is set inside the try, so the finally block always clears it and
                // re-enables CanLogin after a success, after a response without a token, and after
                // an error.
                LoggingIn = true;
                LoginResponse result = await this.c2Client.Login(request, null);


                // A response without a token saves nothing, raises no OnLogin and shows no
                // message.
                if (result.token != null)
                {
                    if (RememberMe)
                    {
                        Properties.Settings.Default.Username = Username;
                        Properties.Settings.Default.Password = ProtectPassword(Password);
                    }
                    else
                    {
                        Properties.Settings.Default.Username = "";
                        Properties.Settings.Default.Password = "";
                    }
                    // Saving here also persists the cleared values, so unticking RememberMe erases
                    // credentials that were stored before.
                    Properties.Settings.Default.Save();
                    OnLogin?.Invoke(result, this);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Login Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                LoggingIn = false;
            }
        }

        private static string ProtectPassword(string value)
        {
            // DPAPI with CurrentUser scope ties the ciphertext to the current Windows user, and
            // base64 makes the bytes storable as a settings string.
            var bytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(bytes);
        }

        private static string UnprotectPassword(string value)
        {
            // Text that is not valid base64, or that this user cannot decrypt, is returned as it
            // is, so a plain value in the settings still loads.
            try
            {
                var bytes = ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(bytes);
            }
            catch (FormatException)
            {
                return value;
            }
            catch (CryptographicException)
            {
                return value;
            }
        }


        #endregion
    }
}
