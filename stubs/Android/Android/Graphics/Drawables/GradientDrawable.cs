// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Drawables.GradientDrawable.

namespace Android.Graphics.Drawables;

public partial class GradientDrawable : Drawable
{
    public GradientDrawable(Orientation orientation, int[] colors)
    {
    }

    public void SetOrientation(Orientation orientation)
    {
    }
}
