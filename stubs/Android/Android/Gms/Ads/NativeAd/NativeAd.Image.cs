// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.NativeAd.NativeAd.Image, an image asset.

namespace Android.Gms.Ads.NativeAd;

public abstract partial class NativeAd
{
    public abstract class Image : Java.Lang.Object
    {
        public abstract Android.Net.Uri Uri { get; }
    }
}
