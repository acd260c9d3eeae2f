// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.NativeAd.NativeAdOptions.

namespace Android.Gms.Ads.NativeAd;

public sealed partial class NativeAdOptions : Java.Lang.Object
{
    NativeAdOptions()
    {
    }
}
