// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.App.AppCompatActivity, whose action bar is the toolbar it is given.
using Android.Runtime;

namespace AndroidX.AppCompat.App;

public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
{
    public AppCompatActivity()
    {
    }

    protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Null until SetSupportActionBar gives a toolbar; then its title is the toolbar's.
    /// </summary>
    public ActionBar SupportActionBar { get; private set; }

    public virtual void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
    {
        SupportActionBar = toolbar == null ? null : new ToolbarActionBar(toolbar);
    }

    public virtual void SupportInvalidateOptionsMenu()
    {
    }

    public virtual bool OnSupportNavigateUp() => false;
}
