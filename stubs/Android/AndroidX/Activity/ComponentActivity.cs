// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Activity.ComponentActivity.
using Android.Runtime;

namespace AndroidX.Activity;

public class ComponentActivity : AndroidX.Core.App.ComponentActivity
{
    public ComponentActivity()
    {
    }

    protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
