// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Drawables.Shapes.Shape.

namespace Android.Graphics.Drawables.Shapes;

public abstract class Shape : Java.Lang.Object
{
}
