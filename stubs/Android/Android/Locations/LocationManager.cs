// Stand-in for Mono.Android (no Android workload here): Android.Locations.LocationManager; the device's location (and each provider) is on while the device has a position (FusedLocationProviderClient.FixedPosition), and off without one.
namespace Android.Locations;

public class LocationManager : Java.Lang.Object
{
    public const string GpsProvider = "gps";
    public const string NetworkProvider = "network";
    public const string PassiveProvider = "passive";

    internal LocationManager()
    {
    }

    public bool IsLocationEnabled => Android.Gms.Location.FusedLocationProviderClient.FixedPosition != null;

    public bool IsProviderEnabled(string provider) => IsLocationEnabled;
}
