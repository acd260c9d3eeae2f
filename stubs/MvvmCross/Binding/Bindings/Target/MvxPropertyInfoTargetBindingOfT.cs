// Stand-in for MvvmCross (not served by NuGet here): the view-side binding to a property of a known view type.
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target;

public class MvxPropertyInfoTargetBinding<TView> : MvxPropertyInfoTargetBinding where TView : class
{
    public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
        : base(target, targetPropertyInfo)
    {
    }

    protected TView View => Target as TView;
}
