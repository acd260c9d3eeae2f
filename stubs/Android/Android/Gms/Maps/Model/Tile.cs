// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.Tile, one tile image.

namespace Android.Gms.Maps.Model;

public sealed class Tile : Java.Lang.Object
{
    public Tile(int width, int height, byte[] data)
    {
        Width = width;
        Height = height;
        Data = data;
    }

    public int Width { get; }

    public int Height { get; }

    public byte[] Data { get; }
}
