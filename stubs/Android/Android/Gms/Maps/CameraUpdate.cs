// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.CameraUpdate, a camera move to apply.

namespace Android.Gms.Maps;

public sealed class CameraUpdate : Java.Lang.Object
{
}
