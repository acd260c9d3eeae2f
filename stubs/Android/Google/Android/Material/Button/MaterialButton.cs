// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.Button.MaterialButton.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Google.Android.Material.Button;

/// <summary>
/// Bare Button here; Material's MaterialButton extends AppCompatButton and adds styling.
/// </summary>
public class MaterialButton : global::Android.Widget.Button
{
    public MaterialButton(Context context)
        : base(context)
    {
    }

    public MaterialButton(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public MaterialButton(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected MaterialButton(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
