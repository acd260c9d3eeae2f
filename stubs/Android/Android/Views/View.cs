// Stand-in for Mono.Android (no Android workload here): Android.Views.View.
using Android.Runtime;

namespace Android.Views;

public class View : Java.Lang.Object
{
    protected View(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
