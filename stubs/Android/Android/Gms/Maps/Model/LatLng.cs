// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.LatLng, a latitude/longitude pair.

namespace Android.Gms.Maps.Model;

public sealed class LatLng : Java.Lang.Object
{
    public LatLng(double latitude, double longitude)
    {
        Latitude = latitude;
        Longitude = longitude;
    }

    public double Latitude { get; }

    public double Longitude { get; }
}
