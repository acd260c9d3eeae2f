// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Drawables.Shapes.RectShape.

namespace Android.Graphics.Drawables.Shapes;

public class RectShape : Shape
{
}
