// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.TileOverlay; nothing is drawn.

namespace Android.Gms.Maps.Model;

public sealed class TileOverlay : Java.Lang.Object
{
    public bool Visible { get; set; } = true;

    public void Remove()
    {
    }
}
