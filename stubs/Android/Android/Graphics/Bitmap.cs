// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Bitmap, an image of a size with no pixels (nothing is decoded or encoded here).

namespace Android.Graphics;

public sealed partial class Bitmap : Java.Lang.Object
{
    Bitmap(int width, int height, bool isMutable)
    {
        Width = width;
        Height = height;
        IsMutable = isMutable;
    }

    public int Width { get; }

    public int Height { get; }

    public bool IsMutable { get; }

    public bool HasAlpha => false;

    public static Bitmap CreateBitmap(int width, int height, Config config) => new(width, height, true);

    /// <summary>The part of the source turned by the matrix: a bitmap the size of the turned part.</summary>
    public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
    {
        var bounds = new RectF(0, 0, width, height);
        m?.MapRect(bounds);
        return new Bitmap((int)Math.Round(bounds.Width()), (int)Math.Round(bounds.Height()), false);
    }

    public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new(dstWidth, dstHeight, false);

    public Bitmap Copy(Config config, bool isMutable) => new(Width, Height, isMutable);

    /// <summary>No encoder here: nothing is written and the answer is false.</summary>
    public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream) => Task.FromResult(false);
}
