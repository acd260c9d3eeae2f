// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.Widget.AppCompatTextView.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace AndroidX.AppCompat.Widget;

/// <summary>
/// Adds nothing to TextView here; AndroidX adds compat tinting and auto-sizing.
/// </summary>
public class AppCompatTextView : global::Android.Widget.TextView
{
    public AppCompatTextView(Context context)
        : base(context)
    {
    }

    public AppCompatTextView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected AppCompatTextView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
