// Stand-in for MvvmCross (not served by NuGet here): the typed base of view-side bindings.
namespace MvvmCross.Binding.Bindings.Target;

public abstract class MvxTargetBinding<TTarget, TValue> : MvxTargetBinding where TTarget : class
{
    protected MvxTargetBinding(TTarget target)
        : base(target)
    {
    }

    protected new TTarget Target => base.Target as TTarget;

    public override Type TargetType => typeof(TValue);

    /// <summary>
    /// Null arrives as default(TValue).
    /// </summary>
    public sealed override void SetValue(object value)
    {
        SetValue(value == null ? default : (TValue)value);
    }

    protected abstract void SetValue(TValue value);

    protected void FireValueChanged(TValue newValue)
    {
        base.FireValueChanged(newValue);
    }
}
