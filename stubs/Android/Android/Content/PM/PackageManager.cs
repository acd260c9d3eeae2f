// Stand-in for Mono.Android (no Android workload here): Android.Content.PM.PackageManager. Every package asked for is the program itself, unsigned (no signing certificate).
namespace Android.Content.PM;

public class PackageManager : Java.Lang.Object
{
    internal PackageManager()
    {
    }

    public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { PackageName = packageName };
}
