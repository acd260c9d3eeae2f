// Stand-in for Mono.Android (no Android workload here): Android.Content.PM.PackageManager. Every package asked for is the program itself, unsigned (no signing certificate), version 1.0 (code 1), installed when the program started.
namespace Android.Content.PM;

public class PackageManager : Java.Lang.Object
{
    public const string FeatureCamera = "android.hardware.camera";

    public const string FeatureCameraFront = "android.hardware.camera.front";

    internal PackageManager()
    {
    }

    public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { PackageName = packageName };

    /// <summary>No other app is installed on this host: no package has a launch intent.</summary>
    public Intent GetLaunchIntentForPackage(string packageName) => null;

    /// <summary>This host has no device hardware (camera, ...): false for every feature.</summary>
    public bool HasSystemFeature(string name) => false;
}
