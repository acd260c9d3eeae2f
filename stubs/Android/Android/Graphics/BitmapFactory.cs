// Stand-in for Mono.Android (no Android workload here): Android.Graphics.BitmapFactory; there is no image decoder here, so nothing decodes.

namespace Android.Graphics;

public partial class BitmapFactory : Java.Lang.Object
{
    public static Bitmap DecodeStream(Stream @is, Rect outPadding, Options opts) => null;

    public static Task<Bitmap> DecodeStreamAsync(Stream @is) => Task.FromResult<Bitmap>(null);

    public static Task<Bitmap> DecodeStreamAsync(Stream @is, Rect outPadding, Options opts) => Task.FromResult<Bitmap>(null);
}
