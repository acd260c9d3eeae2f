// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.App.AppCompatDialog.
using Android.App;
using Android.Content;

namespace AndroidX.AppCompat.App;

public class AppCompatDialog : Dialog
{
    public AppCompatDialog(Context context)
        : base(context)
    {
    }

    public AppCompatDialog(Context context, int theme)
        : base(context, theme)
    {
    }
}
