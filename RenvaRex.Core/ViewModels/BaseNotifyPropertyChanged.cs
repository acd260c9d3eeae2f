using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels
{
    /// <summary>
    /// Base for the app's bindable objects that are not view models (list items, helpers): property
    /// change notification through SetProperty and RaisePropertyChanged.
    /// </summary>
    public abstract class BaseNotifyPropertyChanged : MvxNotifyPropertyChanged
    {
    }
}
