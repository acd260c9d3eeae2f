// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.GoogleMap; no map view hands one out, and nothing is drawn.
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps;

public sealed partial class GoogleMap : Java.Lang.Object
{
    public const int MapTypeNone = 0;
    public const int MapTypeNormal = 1;
    public const int MapTypeSatellite = 2;
    public const int MapTypeTerrain = 3;
    public const int MapTypeHybrid = 4;

    internal GoogleMap()
    {
    }

    public event EventHandler CameraMove;

    public event EventHandler<CameraMoveStartedEventArgs> CameraMoveStarted;

    public event EventHandler CameraIdle;

    public UiSettings UiSettings { get; } = new UiSettings();

    public int MapType { get; set; } = MapTypeNormal;

    public CameraPosition CameraPosition { get; } = new CameraPosition(new LatLng(0, 0), 0, 0, 0);

    public Projection Projection { get; } = new Projection();

    public void MoveCamera(CameraUpdate update)
    {
    }

    public void AnimateCamera(CameraUpdate update)
    {
    }

    public Marker AddMarker(MarkerOptions options) => new Marker(options);
}
