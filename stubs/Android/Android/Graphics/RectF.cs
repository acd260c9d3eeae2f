// Stand-in for Mono.Android (no Android workload here): Android.Graphics.RectF.

namespace Android.Graphics;

public class RectF : Java.Lang.Object
{
}
