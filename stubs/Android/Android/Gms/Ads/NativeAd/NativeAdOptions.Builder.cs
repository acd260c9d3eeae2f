// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.NativeAd.NativeAdOptions.Builder.

namespace Android.Gms.Ads.NativeAd;

public sealed partial class NativeAdOptions
{
    public sealed class Builder : Java.Lang.Object
    {
        public Builder SetVideoOptions(VideoOptions videoOptions) => this;

        public Builder SetAdChoicesPlacement(int adChoicesPlacement) => this;

        public NativeAdOptions Build() => new NativeAdOptions();
    }
}
