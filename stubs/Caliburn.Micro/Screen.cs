// Compile-time stand-in for Caliburn.Micro 3.x (not served here; non-Windows builds only): the screen
// classes with the members this project uses. No WPF types here, so view models run under Mono.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Caliburn.Micro
{
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void NotifyOfPropertyChange([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class Screen : PropertyChangedBase
    {
        private object view;
        private Action<bool?> close;

        public object GetView(object context = null) => view;

        protected virtual void OnViewReady(object view)
        {
        }

        public virtual void TryClose(bool? dialogResult = null)
        {
            close?.Invoke(dialogResult);
        }

        internal void AttachView(object view, Action<bool?> close)
        {
            this.view = view;
            this.close = close;
            OnViewReady(view);
        }
    }

    public class Conductor<T> : Screen where T : class
    {
        private T activeItem;

        public T ActiveItem
        {
            get { return activeItem; }
            set
            {
                activeItem = value;
                NotifyOfPropertyChange("ActiveItem");
            }
        }

        public virtual void ActivateItem(T item)
        {
            ActiveItem = item;
        }
    }
}
