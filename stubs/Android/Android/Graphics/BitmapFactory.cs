// Stand-in for Mono.Android (no Android workload here): Android.Graphics.BitmapFactory, decoding with SkiaSharp (as Android does, the EXIF orientation is not applied).
using SkiaSharp;

namespace Android.Graphics;

public partial class BitmapFactory : Java.Lang.Object
{
    /// <summary>
    /// Decodes the image (null when it is none); the options' sample size and densities shrink it as
    /// on Android, and bounds-only decoding just fills OutWidth and OutHeight.
    /// </summary>
    public static Bitmap DecodeStream(Stream @is, Rect outPadding, Options opts)
    {
        using var data = SKData.Create(@is);
        using var codec = data == null ? null : SKCodec.Create(data);
        if (codec == null)
            return null;
        var sample = Math.Max(1, opts?.InSampleSize ?? 1);
        int width = (codec.Info.Width + sample - 1) / sample, height = (codec.Info.Height + sample - 1) / sample;
        if (opts is { InScaled: true, InDensity: > 0, InTargetDensity: > 0 })
        {
            width = (int)(width * (float)opts.InTargetDensity / opts.InDensity + 0.5f);
            height = (int)(height * (float)opts.InTargetDensity / opts.InDensity + 0.5f);
        }
        if (opts != null)
        {
            opts.OutWidth = width;
            opts.OutHeight = height;
        }
        if (opts?.InJustDecodeBounds == true)
            return null;
        using var decoded = SKBitmap.Decode(codec);
        return Bitmap.From(decoded?.Resize(new SKImageInfo(width, height), new SKSamplingOptions(SKFilterMode.Linear)), opts?.InMutable == true);
    }

    public static Task<Bitmap> DecodeStreamAsync(Stream @is) => DecodeStreamAsync(@is, null, null);

    public static Task<Bitmap> DecodeStreamAsync(Stream @is, Rect outPadding, Options opts) => Task.FromResult(DecodeStream(@is, outPadding, opts));
}
