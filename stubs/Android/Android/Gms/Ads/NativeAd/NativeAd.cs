// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.NativeAd.NativeAd, a native ad's assets; ads are unavailable here, so none is ever delivered.

namespace Android.Gms.Ads.NativeAd;

public abstract partial class NativeAd : Java.Lang.Object
{
    public abstract string Advertiser { get; }

    public abstract string Body { get; }

    public abstract string CallToAction { get; }

    public abstract string Headline { get; }

    public abstract Image Icon { get; }

    public abstract IMediaContent MediaContent { get; }

    public abstract ResponseInfo ResponseInfo { get; }
}
