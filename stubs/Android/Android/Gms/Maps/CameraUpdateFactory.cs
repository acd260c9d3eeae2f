// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.CameraUpdateFactory.
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps;

public sealed class CameraUpdateFactory : Java.Lang.Object
{
    public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate();

    public static CameraUpdate NewLatLng(LatLng latLng) => new CameraUpdate();

    public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) => new CameraUpdate();
}
