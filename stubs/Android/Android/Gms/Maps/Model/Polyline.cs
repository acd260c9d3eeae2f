// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.Polyline; nothing is drawn.

namespace Android.Gms.Maps.Model;

public sealed class Polyline : Java.Lang.Object
{
    public void Remove()
    {
    }
}
