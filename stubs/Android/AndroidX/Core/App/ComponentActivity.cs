// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.App.ComponentActivity, the base of the AndroidX activities.
using Android.Runtime;

namespace AndroidX.Core.App;

public class ComponentActivity : global::Android.App.Activity
{
    public ComponentActivity()
    {
    }

    protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
