// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.AdListener, told how an ad load went.

namespace Android.Gms.Ads;

public abstract class AdListener : Java.Lang.Object
{
    public virtual void OnAdFailedToLoad(LoadAdError p0)
    {
    }

    public virtual void OnAdImpression()
    {
    }
}
