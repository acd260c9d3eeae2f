// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Rect.

namespace Android.Graphics;

public sealed class Rect : Java.Lang.Object
{
}
