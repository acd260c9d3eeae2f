// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.ITileProvider, what the map asks for each tile.

namespace Android.Gms.Maps.Model;

public interface ITileProvider
{
    Tile GetTile(int x, int y, int zoom);
}
