// Stand-in for Mono.Android (no Android workload here): Android.Views.TextureView.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views;

public partial class TextureView : View
{
    public TextureView(Context context)
        : base(context)
    {
    }

    /// <summary>
    /// View's constructors here drop attrs and styles, unlike Android's, which apply them.
    /// </summary>
    public TextureView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public TextureView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public TextureView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected TextureView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
