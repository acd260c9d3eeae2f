// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.UiSettings, the map's control switches.

namespace Android.Gms.Maps;

public sealed class UiSettings : Java.Lang.Object
{
    public bool ZoomControlsEnabled { get; set; }

    public bool CompassEnabled { get; set; }
}
