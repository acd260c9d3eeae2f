// Stand-in for MvvmCross (not served by NuGet here): the base of view-side bindings.
namespace MvvmCross.Binding.Bindings.Target;

public abstract class MvxTargetBinding : MvxBinding, IMvxTargetBinding
{
    protected MvxTargetBinding(object target)
    {
        Target = target;
    }

    protected object Target { get; }

    public abstract Type TargetType { get; }

    public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

    public abstract void SetValue(object value);

    public virtual void SubscribeToEvents()
    {
    }

    public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

    /// <summary>
    /// Reports a change made on the view, which two-way bindings write back to the source.
    /// </summary>
    protected virtual void FireValueChanged(object newValue)
    {
        ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));
    }
}
