// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.MobileAds, the SDK-wide settings.

namespace Android.Gms.Ads;

public sealed class MobileAds : Java.Lang.Object
{
    public static void SetAppMuted(bool muted)
    {
    }
}
