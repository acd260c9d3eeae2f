// Stand-in for Mono.Android (no Android workload here): Android.Widget.EditText, a TextView whose text is an editable copy.
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Java.Lang;

namespace Android.Widget;

public partial class EditText : TextView
{
    public EditText(Context context)
        : base(context)
    {
    }

    public EditText(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public EditText(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected EditText(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    private protected override ICharSequence Store(ICharSequence text) => new SpannableStringBuilder(text);

    /// <summary>
    /// This body is empty here, while Android moves the cursor to index and throws for an index
    /// outside the text.
    /// </summary>
    public void SetSelection(int index)
    {
    }
}
