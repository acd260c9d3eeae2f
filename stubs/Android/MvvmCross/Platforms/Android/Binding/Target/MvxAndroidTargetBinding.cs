// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidTargetBinding, the base of view bindings that set the view in SetValueImpl.
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Platforms.Android.Binding.Target;

public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
{
    private IMvxAndroidGlobals _androidGlobals;

    protected MvxAndroidTargetBinding(object target)
        : base(target)
    {
    }

    protected IMvxAndroidGlobals AndroidGlobals => _androidGlobals ??= Mvx.IoCProvider.Resolve<IMvxAndroidGlobals>();
}
