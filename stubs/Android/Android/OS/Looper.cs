// Stand-in for Mono.Android (no Android workload here): Android.OS.Looper.

namespace Android.OS;

public sealed class Looper : Java.Lang.Object
{
}
