// Stand-in for Mono.Android (no Android workload here): Android.OS.SystemClock.

namespace Android.OS;

public sealed class SystemClock : Java.Lang.Object
{
    public static long UptimeMillis() => System.Environment.TickCount64;
}
