// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Drawables.Drawable.

namespace Android.Graphics.Drawables;

public abstract class Drawable : Java.Lang.Object
{
}
