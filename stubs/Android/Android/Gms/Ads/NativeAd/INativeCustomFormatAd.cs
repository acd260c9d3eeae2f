// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.NativeAd.INativeCustomFormatAd, a custom-format native ad.

namespace Android.Gms.Ads.NativeAd;

public interface INativeCustomFormatAd
{
    string GetText(string assetName);

    void RecordImpression();

    void PerformClick(string assetName);
}
