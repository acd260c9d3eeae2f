// Stand-in for MvvmCross (not served by NuGet here): the base of view-side bindings that set the view in SetValueImpl.
namespace MvvmCross.Binding.Bindings.Target;

/// <summary>
/// Change events that the view raises while SetValueImpl runs are not reported back, so a
/// two-way binding does not echo its own update.
/// </summary>
public abstract class MvxConvertingTargetBinding : MvxTargetBinding
{
    private bool _isUpdatingTarget;

    protected MvxConvertingTargetBinding(object target)
        : base(target)
    {
    }

    public override void SetValue(object value)
    {
        var target = Target;
        if (target == null)
        {
            return;
        }

        _isUpdatingTarget = true;
        try
        {
            SetValueImpl(target, value);
        }
        finally
        {
            _isUpdatingTarget = false;
        }
    }

    protected abstract void SetValueImpl(object target, object value);

    protected override void FireValueChanged(object newValue)
    {
        if (_isUpdatingTarget)
        {
            return;
        }

        base.FireValueChanged(newValue);
    }
}
