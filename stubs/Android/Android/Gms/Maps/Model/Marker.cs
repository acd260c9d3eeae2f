// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.Marker; nothing is drawn.

namespace Android.Gms.Maps.Model;

public sealed class Marker : Java.Lang.Object
{
    internal Marker(MarkerOptions options)
    {
        Position = options.Position;
    }

    public LatLng Position { get; set; }

    public float Rotation { get; set; }

    public void Remove()
    {
    }
}
