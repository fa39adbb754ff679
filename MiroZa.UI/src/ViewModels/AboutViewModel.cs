/*
 * Supplies the About screen with the running assembly's version and the company name kept in
 * RuntimeConfig.
 */
using Caliburn.Micro;
using System.Reflection;

namespace MiroZa.UI.ViewModels
{
    public class AboutViewModel : Screen
    {
        public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public string CompanyName => RuntimeConfig.CompanyName;
    }
}
