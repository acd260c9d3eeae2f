// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.AdRequest and its error codes.

namespace Android.Gms.Ads;

public partial class AdRequest : Java.Lang.Object
{
    public const int ErrorCodeNoFill = 3;

    protected internal AdRequest()
    {
    }
}
