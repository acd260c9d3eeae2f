// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Projection; with no map on screen every point maps to the origin.
using Android.Gms.Maps.Model;
using Android.Graphics;

namespace Android.Gms.Maps;

public sealed class Projection : Java.Lang.Object
{
    public VisibleRegion VisibleRegion { get; } = new VisibleRegion(new LatLngBounds(new LatLng(0, 0), new LatLng(0, 0)));

    public LatLng FromScreenLocation(Point point) => new LatLng(0, 0);

    public Point ToScreenLocation(LatLng location) => new Point();
}
