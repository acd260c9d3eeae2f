// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.AdLoader.Builder; the format listeners it is given are never called, as no ad is delivered.
using Android.Content;
using Android.Gms.Ads.Formats;
using Android.Gms.Ads.NativeAd;

namespace Android.Gms.Ads;

public sealed partial class AdLoader
{
    public sealed class Builder : Java.Lang.Object
    {
        AdListener _adListener;

        public Builder(Context context, string adUnitId)
        {
        }

        public Builder ForAdManagerAdView(IOnAdManagerAdViewLoadedListener listener, params AdSize[] adSizes) => this;

        public Builder ForCustomFormatAd(string customFormatId, INativeCustomFormatAdOnCustomFormatAdLoadedListener loadedListener, INativeCustomFormatAdOnCustomClickListener clickListener) => this;

        public Builder ForNativeAd(Android.Gms.Ads.NativeAd.NativeAd.IOnNativeAdLoadedListener listener) => this;

        public Builder WithNativeAdOptions(NativeAdOptions options) => this;

        public Builder WithAdListener(AdListener listener)
        {
            _adListener = listener;
            return this;
        }

        public AdLoader Build() => new AdLoader(_adListener);
    }
}
