// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.UrlTileProvider; no map asks for tiles and no tile is fetched.
using Android.Runtime;

namespace Android.Gms.Maps.Model;

public abstract class UrlTileProvider : Java.Lang.Object, ITileProvider
{
    protected UrlTileProvider(int width, int height)
    {
    }

    protected UrlTileProvider(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public abstract Java.Net.URL GetTileUrl(int x, int y, int zoom);

    public Tile GetTile(int x, int y, int zoom) => null;
}
