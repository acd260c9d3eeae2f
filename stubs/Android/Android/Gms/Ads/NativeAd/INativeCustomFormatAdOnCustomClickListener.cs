// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.NativeAd.INativeCustomFormatAdOnCustomClickListener.

namespace Android.Gms.Ads.NativeAd;

public interface INativeCustomFormatAdOnCustomClickListener
{
    void OnCustomClick(INativeCustomFormatAd ad, string assetName);
}
