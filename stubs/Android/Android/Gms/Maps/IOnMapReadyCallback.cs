// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.IOnMapReadyCallback, told when a map is ready (never, here).

namespace Android.Gms.Maps;

public interface IOnMapReadyCallback
{
    void OnMapReady(GoogleMap googleMap);
}
