// Stand-in for Google Play services Location (no Android workload here): Android.Gms.Location.LocationServices.
using Android.Content;

namespace Android.Gms.Location;

public sealed class LocationServices : Java.Lang.Object
{
    public static FusedLocationProviderClient GetFusedLocationProviderClient(Context context) => new FusedLocationProviderClient();
}
