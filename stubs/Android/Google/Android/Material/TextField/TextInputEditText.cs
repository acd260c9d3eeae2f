// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.TextField.TextInputEditText.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Google.Android.Material.TextField;

public class TextInputEditText : AndroidX.AppCompat.Widget.AppCompatEditText
{
    public TextInputEditText(Context context)
        : base(context)
    {
    }

    public TextInputEditText(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
