// Stand-in for MvvmCross (not served by NuGet here): property-change notification base.
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MvvmCross.Base;

namespace MvvmCross.ViewModels;

/// <summary>
/// Raises PropertyChanged synchronously on the calling thread; the returned tasks are already
/// complete.
/// </summary>
public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
    {
        return RaisePropertyChanged(GetPropertyName(property));
    }

    public virtual Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
    {
        return RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));
    }

    public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
    {
        PropertyChanged?.Invoke(this, changedArgs);
        return Task.CompletedTask;
    }

    /// <summary>
    /// An empty property name tells listeners that every property may have changed.
    /// </summary>
    public virtual Task RaiseAllPropertiesChanged()
    {
        return RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));
    }

    /// <summary>
    /// Stores the value and raises PropertyChanged only when it differs; returns whether it changed.
    /// </summary>
    protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(storage, value))
        {
            return false;
        }

        storage = value;
        RaisePropertyChanged(propertyName);
        return true;
    }

    protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> property)
    {
        return SetProperty(ref storage, value, GetPropertyName(property));
    }

    /// <summary>
    /// Runs the action through the registered main-thread dispatcher; inline when already on the
    /// main thread or when no dispatcher is registered.
    /// </summary>
    protected void InvokeOnMainThread(Action action, bool maskExceptions = true)
    {
        if (Mvx.IoCProvider != null
            && Mvx.IoCProvider.TryResolve<IMvxMainThreadDispatcher>(out var dispatcher)
            && !dispatcher.IsOnMainThread)
        {
            dispatcher.RequestMainThreadAction(action, maskExceptions);
            return;
        }

        action();
    }

    private static string GetPropertyName<T>(Expression<Func<T>> property)
    {
        var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
        if (body is MemberExpression member)
        {
            return member.Member.Name;
        }

        throw new ArgumentException("Expression must name a property: " + property, nameof(property));
    }
}
