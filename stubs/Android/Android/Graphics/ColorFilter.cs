// Stand-in for Mono.Android (no Android workload here): Android.Graphics.ColorFilter.

namespace Android.Graphics;

public class ColorFilter : Java.Lang.Object
{
}
