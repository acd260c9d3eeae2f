// Stand-in for Mono.Android (no Android workload here): Android.Widget.Button.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public partial class Button : TextView
{
    public Button(Context context)
        : base(context)
    {
    }

    public Button(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public Button(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected Button(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
