// Stand-in for Mono.Android (no Android workload here): Android.Text.Style.ImageSpan, a span drawn as the drawable it is given.
using Android.Graphics.Drawables;

namespace Android.Text.Style;

public class ImageSpan : DynamicDrawableSpan
{
    readonly Drawable _drawable;

    public ImageSpan(Drawable drawable)
    {
        _drawable = drawable;
    }

    public override Drawable Drawable => _drawable;
}
