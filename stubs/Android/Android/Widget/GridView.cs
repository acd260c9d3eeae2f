// Stand-in for Mono.Android (no Android workload here): Android.Widget.GridView.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public partial class GridView : AbsListView
{
    public GridView(Context context)
        : base(context)
    {
    }

    public GridView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public GridView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public GridView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected GridView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
