// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.Widget.AppCompatImageView.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace AndroidX.AppCompat.Widget;

/// <summary>
/// Adds nothing to ImageView here; AndroidX adds compat tinting and srcCompat.
/// </summary>
public class AppCompatImageView : global::Android.Widget.ImageView
{
    public AppCompatImageView(Context context)
        : base(context)
    {
    }

    public AppCompatImageView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public AppCompatImageView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected AppCompatImageView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
