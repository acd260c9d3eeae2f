// Stand-in for Mono.Android (no Android workload here): Android.OS.Build, the device this runs on: an "unknown" device on API 33 (Tiramisu), so the code takes its current-Android paths.
namespace Android.OS;

public partial class Build : Java.Lang.Object
{
    public const string Unknown = "unknown";

    public static string Manufacturer => Unknown;

    public static string Model => Unknown;

    public static string Fingerprint => Unknown;
}
