// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.BitmapDescriptorFactory; no image is loaded.

namespace Android.Gms.Maps.Model;

public sealed class BitmapDescriptorFactory : Java.Lang.Object
{
    public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor();
}
