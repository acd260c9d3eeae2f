// Stand-in for Mono.Android (no Android workload here): Android.Widget.TimePicker.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public partial class TimePicker : FrameLayout
{
    public TimePicker(Context context)
        : base(context)
    {
    }

    public TimePicker(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public TimePicker(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public TimePicker(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected TimePicker(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
