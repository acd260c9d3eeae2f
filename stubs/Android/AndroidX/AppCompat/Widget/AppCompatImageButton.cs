// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.Widget.AppCompatImageButton.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace AndroidX.AppCompat.Widget;

/// <summary>
/// Adds nothing to ImageButton here; AndroidX adds compat tinting and srcCompat.
/// </summary>
public class AppCompatImageButton : global::Android.Widget.ImageButton
{
    public AppCompatImageButton(Context context)
        : base(context)
    {
    }

    public AppCompatImageButton(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public AppCompatImageButton(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected AppCompatImageButton(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
