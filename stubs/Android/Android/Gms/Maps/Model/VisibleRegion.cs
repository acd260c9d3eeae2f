// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.VisibleRegion, the part of the map on screen.

namespace Android.Gms.Maps.Model;

public sealed class VisibleRegion : Java.Lang.Object
{
    public VisibleRegion(LatLngBounds latLngBounds)
    {
        LatLngBounds = latLngBounds;
    }

    public LatLngBounds LatLngBounds { get; }
}
