// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.LatLngBounds, the box between two corners.

namespace Android.Gms.Maps.Model;

public sealed partial class LatLngBounds : Java.Lang.Object
{
    public LatLngBounds(LatLng southwest, LatLng northeast)
    {
        Southwest = southwest;
        Northeast = northeast;
    }

    public LatLng Southwest { get; }

    public LatLng Northeast { get; }

    public bool Contains(LatLng point)
        => point.Latitude >= Southwest.Latitude && point.Latitude <= Northeast.Latitude
            && point.Longitude >= Southwest.Longitude && point.Longitude <= Northeast.Longitude;
}
