// Stand-in for the parts of Prism (Prism.Core, Prism.Wpf) that the module calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        T Resolve<T>();
    }

    /// <summary>
    /// Prism's own IContainerRegistry declares registration methods such as Register and
    /// RegisterInstance; this stub declares none.
    /// </summary>
    public interface IContainerRegistry
    {
    }
}

namespace Prism.Modularity
{
    public interface IModule
    {
        void RegisterTypes(Prism.Ioc.IContainerRegistry containerRegistry);
        void OnInitialized(Prism.Ioc.IContainerProvider containerProvider);
    }
}

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
