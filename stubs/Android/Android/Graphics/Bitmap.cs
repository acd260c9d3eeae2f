// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Bitmap, an image whose pixels SkiaSharp holds, scales, turns and encodes.
using SkiaSharp;

namespace Android.Graphics;

public sealed partial class Bitmap : Java.Lang.Object
{
    Bitmap(SKBitmap pixels, bool isMutable)
    {
        Pixels = pixels;
        IsMutable = isMutable;
    }

    internal SKBitmap Pixels { get; }

    public int Width => Pixels.Width;

    public int Height => Pixels.Height;

    public bool IsMutable { get; }

    public bool HasAlpha => false;

    internal static Bitmap From(SKBitmap pixels, bool isMutable) => pixels == null ? null : new(pixels, isMutable);

    public static Bitmap CreateBitmap(int width, int height, Config config) => new(new SKBitmap(width, height), true);

    /// <summary>The part of the source turned by the matrix: a bitmap the size of the turned part.</summary>
    public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
    {
        var bounds = new RectF(0, 0, width, height);
        m?.MapRect(bounds);
        var turned = new SKBitmap((int)Math.Round(bounds.Width()), (int)Math.Round(bounds.Height()));
        var v = new float[9];
        (m ?? new Matrix()).GetValues(v);
        using (var canvas = new SKCanvas(turned))
        {
            canvas.Translate(-bounds.Left, -bounds.Top);
            canvas.Concat(new SKMatrix(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8]));
            canvas.DrawBitmap(source.Pixels, new SKRect(x, y, x + width, y + height), new SKRect(0, 0, width, height));
        }
        return new Bitmap(turned, false);
    }

    public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        => new(src.Pixels.Resize(new SKImageInfo(dstWidth, dstHeight), new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest)), false);

    public Bitmap Copy(Config config, bool isMutable) => new(Pixels.Copy(), isMutable);

    /// <summary>Encodes the pixels as the format asks (quality 0-100 for JPEG) onto the stream.</summary>
    public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream)
    {
        using var data = Pixels.Encode(format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality);
        data?.SaveTo(stream);
        return Task.FromResult(data != null);
    }
}
