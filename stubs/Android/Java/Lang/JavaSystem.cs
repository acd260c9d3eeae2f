// Stand-in for Mono.Android (no Android workload here): Java.Lang.JavaSystem (java.lang.System).

namespace Java.Lang;

public static class JavaSystem
{
    public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    public static void Gc() => GC.Collect();
}
