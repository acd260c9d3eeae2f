// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Point.

namespace Android.Graphics;

public class Point : Java.Lang.Object
{
}
