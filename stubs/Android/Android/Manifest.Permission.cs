// Stand-in for Mono.Android (no Android workload here): Android.Manifest.Permission.
namespace Android;

public sealed partial class Manifest
{
    public sealed class Permission : Java.Lang.Object
    {
        public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
        public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
    }
}
