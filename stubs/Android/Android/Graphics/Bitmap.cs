// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Bitmap.

namespace Android.Graphics;

public sealed partial class Bitmap : Java.Lang.Object
{
}
