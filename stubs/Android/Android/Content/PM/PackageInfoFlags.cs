// Stand-in for Mono.Android (no Android workload here): Android.Content.PM.PackageInfoFlags.
namespace Android.Content.PM;

[Flags]
public enum PackageInfoFlags
{
    Signatures = 0x40,
}
