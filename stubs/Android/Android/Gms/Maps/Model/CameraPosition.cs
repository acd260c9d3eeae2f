// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.CameraPosition.

namespace Android.Gms.Maps.Model;

public sealed partial class CameraPosition : Java.Lang.Object
{
    public CameraPosition(LatLng target, float zoom, float tilt, float bearing)
    {
        Target = target;
        Zoom = zoom;
        Tilt = tilt;
        Bearing = bearing;
    }

    public LatLng Target { get; }

    public float Zoom { get; }

    public float Tilt { get; }

    public float Bearing { get; }
}
