// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.AdLoader. Ads are unavailable here: a load never delivers an ad, it reports "no fill" to the ad listener at once.

namespace Android.Gms.Ads;

public sealed partial class AdLoader : Java.Lang.Object
{
    readonly AdListener _adListener;

    AdLoader(AdListener adListener)
    {
        _adListener = adListener;
    }

    public bool IsLoading => false;

    public void LoadAd(AdRequest request)
    {
        _adListener?.OnAdFailedToLoad(new LoadAdError(AdRequest.ErrorCodeNoFill, "Ads are not available here.", "com.google.android.gms.ads"));
    }
}
