// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Drawables.Shapes.RoundRectShape.

namespace Android.Graphics.Drawables.Shapes;

public class RoundRectShape : RectShape
{
    public RoundRectShape(float[] outerRadii, RectF inset, float[] innerRadii)
    {
    }
}
