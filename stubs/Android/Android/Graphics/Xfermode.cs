// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Xfermode.

namespace Android.Graphics;

public class Xfermode : Java.Lang.Object
{
}
