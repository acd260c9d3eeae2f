// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.ResponseInfo.

namespace Android.Gms.Ads;

public sealed class ResponseInfo : Java.Lang.Object
{
    public string ResponseId { get; }
}
