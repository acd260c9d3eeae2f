// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.NativeAd.NativeAd.IOnNativeAdLoadedListener.

namespace Android.Gms.Ads.NativeAd;

public abstract partial class NativeAd
{
    public interface IOnNativeAdLoadedListener
    {
        void OnNativeAdLoaded(NativeAd ad);
    }
}
