// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Typeface.

namespace Android.Graphics;

public class Typeface : Java.Lang.Object
{
}
