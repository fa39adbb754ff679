/*
 * Starts the UI: the constructor runs Initialize, after which OnStartup shows ShellViewModel's
 * view as the root window.
 */
using Caliburn.Micro;
using MiroZa.UI.ViewModels;
using System.Windows;

namespace MiroZa.UI
{
    public class Bootstrapper : BootstrapperBase
    {
        public Bootstrapper()
        {
            Initialize();
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            DisplayRootViewFor<ShellViewModel>();
        }
    }
}
