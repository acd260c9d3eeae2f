// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.MarkerOptions, the settings a marker is added with.

namespace Android.Gms.Maps.Model;

public sealed class MarkerOptions : Java.Lang.Object
{
    public LatLng Position { get; private set; }

    public MarkerOptions SetPosition(LatLng position)
    {
        Position = position;
        return this;
    }

    public MarkerOptions SetIcon(BitmapDescriptor icon) => this;

    public MarkerOptions Anchor(float u, float v) => this;

    public MarkerOptions InvokeZIndex(float zIndex) => this;
}
