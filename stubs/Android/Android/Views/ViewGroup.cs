// Stand-in for Mono.Android (no Android workload here): Android.Views.ViewGroup.
using Android.Runtime;

namespace Android.Views;

public abstract class ViewGroup : View
{
    protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
