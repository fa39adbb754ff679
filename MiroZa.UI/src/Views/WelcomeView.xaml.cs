using MiroZa.UI.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace MiroZa.UI.Views
{
    public partial class WelcomeView
    {
        public WelcomeView()
        {
            InitializeComponent();
            // A remembered password is shown; the box can't be bound, so it is copied both ways here.
            DataContextChanged += (s, e) => PasswordBox.Password = (DataContext as WelcomeViewModel)?.Password;
        }

        private WelcomeViewModel ViewModel => (WelcomeViewModel)DataContext;

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.Password = PasswordBox.Password;
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            ViewModel.KeyUpSubmit(e);
        }
    }
}
