// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Drawables.VectorDrawable.

namespace Android.Graphics.Drawables;

public class VectorDrawable : Drawable
{
}
