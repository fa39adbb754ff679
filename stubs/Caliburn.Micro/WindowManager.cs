// Compile-time stand-in for Caliburn.Micro 3.x (not served here; non-Windows builds only): windows and
// the start. A view is found by name (...ViewModels.XViewModel -> ...Views.XView) and gets its model as
// DataContext; the naming conventions that bind x:Name to members are not reproduced.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public class WindowManager
    {
        public virtual bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return CreateWindow(rootModel, settings).ShowDialog();
        }

        internal static Window CreateWindow(object rootModel, IDictionary<string, object> settings)
        {
            var type = rootModel.GetType();
            var view = (FrameworkElement)Activator.CreateInstance(type.Assembly.GetType(type.FullName.Replace("ViewModel", "View"), true));
            var window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            view.DataContext = rootModel;
            foreach (var setting in settings ?? new Dictionary<string, object>())
            {
                var property = typeof(Window).GetProperty(setting.Key);
                property.SetValue(window, Convert.ChangeType(setting.Value, property.PropertyType));
            }
            if (rootModel is Screen screen)
            {
                view.Loaded += (s, e) => screen.AttachView(view, result =>
                {
                    if (result.HasValue) window.DialogResult = result; else window.Close();
                });
            }
            return window;
        }
    }

    public class BootstrapperBase
    {
        public void Initialize()
        {
            Application.Current.Startup += OnStartup;
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected void DisplayRootViewFor<TViewModel>(IDictionary<string, object> settings = null)
        {
            WindowManager.CreateWindow(Activator.CreateInstance(typeof(TViewModel)), settings).Show();
        }
    }
}
