// Stand-in for Mono.Android (no Android workload here): Android.Views.ContextThemeWrapper.
using Android.Content;
using Android.Runtime;

namespace Android.Views;

public class ContextThemeWrapper : ContextWrapper
{
    public ContextThemeWrapper()
        : base(null)
    {
    }

    /// <summary>
    /// The theme id is dropped here, unlike Android, which applies it.
    /// </summary>
    public ContextThemeWrapper(Context @base, int themeResId)
        : base(@base)
    {
    }

    protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
