// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Path, an outline that is never drawn.

namespace Android.Graphics;

public partial class Path : Java.Lang.Object
{
    public void Reset()
    {
    }

    public void AddRoundRect(RectF rect, float[] radii, Direction dir)
    {
    }

    public void AddRoundRect(RectF rect, float rx, float ry, Direction dir)
    {
    }
}
