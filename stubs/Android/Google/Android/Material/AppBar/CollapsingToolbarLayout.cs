// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.AppBar.CollapsingToolbarLayout, which keeps its title settings.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.AppBar;

public class CollapsingToolbarLayout : FrameLayout
{
    public CollapsingToolbarLayout(Context context)
        : base(context)
    {
    }

    public CollapsingToolbarLayout(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    protected CollapsingToolbarLayout(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public bool TitleEnabled { get; set; } = true;

    public string Title { get; set; }

    public void SetExpandedTitleColor(int color)
    {
    }
}
