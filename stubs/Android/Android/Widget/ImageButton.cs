// Stand-in for Mono.Android (no Android workload here): Android.Widget.ImageButton.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public partial class ImageButton : ImageView
{
    public ImageButton(Context context)
        : base(context)
    {
    }

    public ImageButton(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
