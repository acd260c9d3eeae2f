// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.Widget.AppCompatEditText.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace AndroidX.AppCompat.Widget;

/// <summary>
/// Adds nothing to EditText here; AndroidX adds compat background tinting.
/// </summary>
public class AppCompatEditText : global::Android.Widget.EditText
{
    public AppCompatEditText(Context context)
        : base(context)
    {
    }

    public AppCompatEditText(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
