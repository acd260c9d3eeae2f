// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.BitmapDescriptor, an icon reference.

namespace Android.Gms.Maps.Model;

public sealed class BitmapDescriptor : Java.Lang.Object
{
}
