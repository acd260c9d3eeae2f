// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.AdManager.AdManagerAdRequest, an ad request with custom targeting.

namespace Android.Gms.Ads.AdManager;

public sealed partial class AdManagerAdRequest : AdRequest
{
    AdManagerAdRequest()
    {
    }
}
