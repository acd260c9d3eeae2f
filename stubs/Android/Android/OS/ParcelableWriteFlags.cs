// Stand-in for Mono.Android (no Android workload here): Android.OS.ParcelableWriteFlags.

namespace Android.OS;

[Flags]
public enum ParcelableWriteFlags
{
    None = 0,
    ReturnValue = 1,
}
