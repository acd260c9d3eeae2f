// Stand-in for MvvmCross (not served by NuGet here): the view-side binding to a plain property.
using System.Reflection;
using MvvmCross.Binding.Attributes;

namespace MvvmCross.Binding.Bindings.Target;

/// <summary>
/// Sets the property. When disposed, a property marked [MvxSetToNullAfterBinding] is set to null.
/// </summary>
public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
{
    public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
        : base(target)
    {
        TargetPropertyInfo = targetPropertyInfo;
    }

    protected PropertyInfo TargetPropertyInfo { get; }

    public override Type TargetType => TargetPropertyInfo.PropertyType;

    protected override void SetValueImpl(object target, object value)
    {
        TargetPropertyInfo.SetValue(target, value);
    }

    protected override void Dispose(bool isDisposing)
    {
        if (isDisposing && Target != null && TargetPropertyInfo.CanWrite
            && TargetPropertyInfo.IsDefined(typeof(MvxSetToNullAfterBindingAttribute), true))
        {
            TargetPropertyInfo.SetValue(Target, null);
        }

        base.Dispose(isDisposing);
    }
}
