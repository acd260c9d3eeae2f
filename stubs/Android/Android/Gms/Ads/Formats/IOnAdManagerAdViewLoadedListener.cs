// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.Formats.IOnAdManagerAdViewLoadedListener.
using Android.Gms.Ads.AdManager;

namespace Android.Gms.Ads.Formats;

public interface IOnAdManagerAdViewLoadedListener
{
    void OnAdManagerAdViewLoaded(AdManagerAdView adView);
}
