// Stand-in for Mono.Android (no Android workload here): Android.Graphics.PorterDuff, home of the blend modes.

namespace Android.Graphics;

public partial class PorterDuff : Java.Lang.Object
{
}
