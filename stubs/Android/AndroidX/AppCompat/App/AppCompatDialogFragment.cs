// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.App.AppCompatDialogFragment.
using Android.App;
using Android.OS;
using Android.Runtime;

namespace AndroidX.AppCompat.App;

public class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
{
    public AppCompatDialogFragment()
    {
    }

    protected AppCompatDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public override Dialog OnCreateDialog(Bundle savedInstanceState) => new AppCompatDialog(RequireContext(), Theme);
}
