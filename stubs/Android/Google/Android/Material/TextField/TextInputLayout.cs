// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.TextField.TextInputLayout, a layout around an EditText that keeps its hint and error.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.TextField;

public class TextInputLayout : LinearLayout
{
    public TextInputLayout(Context context)
        : base(context)
    {
    }

    public TextInputLayout(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public string Hint { get; set; }

    public bool HintEnabled { get; set; } = true;

    public string Error { get; set; }

    public bool ErrorEnabled { get; set; }

    public string HelperText { get; set; }

    /// <summary>
    /// The first EditText among the children, or null.
    /// </summary>
    public EditText EditText
    {
        get
        {
            for (var i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is EditText editText)
                {
                    return editText;
                }
            }

            return null;
        }
    }

    public virtual IParcelable OnSaveInstanceState() => null;
}
