// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.LoadAdError, why no ad came.

namespace Android.Gms.Ads;

public sealed class LoadAdError : Java.Lang.Object
{
    public LoadAdError(int code, string message, string domain)
    {
        Code = code;
        Message = message;
        Domain = domain;
    }

    public int Code { get; }

    public string Message { get; }

    public string Domain { get; }
}
