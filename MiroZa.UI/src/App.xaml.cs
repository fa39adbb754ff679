using MiroZa.UI.Models;
using System.Globalization;
using System.Windows;

namespace MiroZa.UI
{
    public partial class App : Application
    {
        public App()
        {
            // The stored language applies to every thread before the first view is created.
            var locale = MiroZa.UI.Properties.Settings.Default.AppLocale;
            if (locale != AppLocale.Autodetermine)
            {
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(locale.GetCode());
            }
        }
    }
}
