// Stand-in for Mono.Android (no Android workload here): Android.Text.Util.Linkify; the code imports this namespace but calls nothing in it.

namespace Android.Text.Util;

public class Linkify : Java.Lang.Object
{
}
