// Stand-in for Mono.Android (no Android workload here): Android.Content.PM.PackageInfo.
namespace Android.Content.PM;

public class PackageInfo : Java.Lang.Object
{
    public string PackageName { get; set; }

    public string VersionName { get; set; } = "1.0";

    public long LongVersionCode { get; set; } = 1;

    /// <summary>Milliseconds since 1970 (UTC) of the last install or update.</summary>
    public long LastUpdateTime { get; set; } = new DateTimeOffset(System.Diagnostics.Process.GetCurrentProcess().StartTime.ToUniversalTime()).ToUnixTimeMilliseconds();

    public IList<Signature> Signatures { get; set; } = new List<Signature>();
}
