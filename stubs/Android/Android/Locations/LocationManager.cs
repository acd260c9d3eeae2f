// Stand-in for Mono.Android (no Android workload here): Android.Locations.LocationManager; this machine has no location providers, so none is enabled.
namespace Android.Locations;

public class LocationManager : Java.Lang.Object
{
    public const string GpsProvider = "gps";
    public const string NetworkProvider = "network";
    public const string PassiveProvider = "passive";

    internal LocationManager()
    {
    }

    public bool IsLocationEnabled => false;

    public bool IsProviderEnabled(string provider) => false;
}
