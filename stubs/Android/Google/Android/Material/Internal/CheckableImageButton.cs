// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.Internal.CheckableImageButton, an image button that keeps whether it is checked.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Google.Android.Material.Internal;

public class CheckableImageButton : AndroidX.AppCompat.Widget.AppCompatImageButton
{
    public CheckableImageButton(Context context)
        : base(context)
    {
    }

    public CheckableImageButton(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public CheckableImageButton(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected CheckableImageButton(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public bool Checked { get; set; }
}
