// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.NativeAd.INativeCustomFormatAdOnCustomFormatAdLoadedListener.

namespace Android.Gms.Ads.NativeAd;

public interface INativeCustomFormatAdOnCustomFormatAdLoadedListener
{
    void OnCustomFormatAdLoaded(INativeCustomFormatAd ad);
}
