// Stand-in for Mono.Android (no Android workload here): Android.Content.PM.PackageInfo.
namespace Android.Content.PM;

public class PackageInfo : Java.Lang.Object
{
    public string PackageName { get; set; }

    public IList<Signature> Signatures { get; set; } = new List<Signature>();
}
