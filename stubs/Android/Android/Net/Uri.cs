// Stand-in for Mono.Android (no Android workload here): Android.Net.Uri.

namespace Android.Net;

public abstract class Uri : Java.Lang.Object
{
}
