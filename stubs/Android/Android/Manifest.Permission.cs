// Stand-in for Mono.Android (no Android workload here): Android.Manifest.Permission.
namespace Android;

public sealed partial class Manifest
{
    public sealed class Permission : Java.Lang.Object
    {
        public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
        public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        public const string AccessMediaLocation = "android.permission.ACCESS_MEDIA_LOCATION";
        public const string Camera = "android.permission.CAMERA";
        public const string ReadContacts = "android.permission.READ_CONTACTS";
        public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        public const string ReadMediaImages = "android.permission.READ_MEDIA_IMAGES";
        public const string ReadMediaVideo = "android.permission.READ_MEDIA_VIDEO";
        public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
    }
}
