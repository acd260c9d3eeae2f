// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.AdManager.AdManagerAdRequest.Builder.

namespace Android.Gms.Ads.AdManager;

public sealed partial class AdManagerAdRequest
{
    public new sealed class Builder : Java.Lang.Object
    {
        public Builder AddCustomTargeting(string key, string value) => this;

        public Builder SetHttpTimeoutMillis(int httpTimeoutMillis) => this;

        public AdManagerAdRequest Build() => new AdManagerAdRequest();
    }
}
