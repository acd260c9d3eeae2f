// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.GoogleMapOptions.

namespace Android.Gms.Maps;

public sealed class GoogleMapOptions : Java.Lang.Object
{
}
