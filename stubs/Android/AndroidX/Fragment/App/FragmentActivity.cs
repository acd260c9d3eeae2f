// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Fragment.App.FragmentActivity, an activity that hosts fragments (SupportFragmentManager).
using Android.Runtime;

namespace AndroidX.Fragment.App;

public class FragmentActivity : AndroidX.Activity.ComponentActivity
{
    private FragmentManager _supportFragmentManager;

    public FragmentActivity()
    {
    }

    protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Hosts fragments in this activity's views; a committed transaction runs at once.
    /// </summary>
    public FragmentManager SupportFragmentManager => _supportFragmentManager ??= new FragmentManager(() => this, null);
}
