// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.FloatingActionButton.FloatingActionButton.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Google.Android.Material.FloatingActionButton;

/// <summary>
/// Only constructors here; Material's class also has Show, Hide and size settings.
/// </summary>
public class FloatingActionButton : global::Android.Widget.ImageButton
{
    public FloatingActionButton(Context context)
        : base(context)
    {
    }

    public FloatingActionButton(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public FloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
