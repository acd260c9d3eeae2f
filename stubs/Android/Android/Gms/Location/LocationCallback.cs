// Stand-in for Google Play services Location (no Android workload here): Android.Gms.Location.LocationCallback.

namespace Android.Gms.Location;

public class LocationCallback : Java.Lang.Object
{
    public virtual void OnLocationResult(LocationResult result)
    {
    }
}
