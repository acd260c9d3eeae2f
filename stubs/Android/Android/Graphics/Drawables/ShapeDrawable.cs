// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Drawables.ShapeDrawable, a drawable of a shape with its paint.
using Android.Graphics.Drawables.Shapes;

namespace Android.Graphics.Drawables;

public class ShapeDrawable : Drawable
{
    public ShapeDrawable(Shape s)
    {
    }

    public Paint Paint { get; } = new();
}
