// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.AdRequest.Builder.

namespace Android.Gms.Ads;

public partial class AdRequest
{
    public class Builder : Java.Lang.Object
    {
        public virtual AdRequest Build() => new AdRequest();
    }
}
