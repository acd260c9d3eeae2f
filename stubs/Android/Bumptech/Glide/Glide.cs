// Stand-in for Glide (no Android workload here): Bumptech.Glide.Glide, the entry to image loading.
using Android.Content;

namespace Bumptech.Glide;

public sealed class Glide : Java.Lang.Object
{
    Glide()
    {
    }

    public static RequestManager With(Context context) => new RequestManager();
}
