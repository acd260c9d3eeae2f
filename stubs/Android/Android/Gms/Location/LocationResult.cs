// Stand-in for Google Play services Location (no Android workload here): Android.Gms.Location.LocationResult, a batch of fixes.

namespace Android.Gms.Location;

public sealed class LocationResult : Java.Lang.Object
{
    LocationResult(IList<Android.Locations.Location> locations)
    {
        Locations = locations;
    }

    public IList<Android.Locations.Location> Locations { get; }

    public static LocationResult Create(IList<Android.Locations.Location> locations) => new LocationResult(locations);
}
