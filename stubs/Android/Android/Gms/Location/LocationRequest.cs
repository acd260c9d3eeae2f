// Stand-in for Google Play services Location (no Android workload here): Android.Gms.Location.LocationRequest.

namespace Android.Gms.Location;

public sealed partial class LocationRequest : Java.Lang.Object
{
    public const int PriorityHighAccuracy = 100;
    public const int PriorityBalancedPowerAccuracy = 102;

    LocationRequest()
    {
    }
}
