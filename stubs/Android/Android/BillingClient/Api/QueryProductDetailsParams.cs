// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.QueryProductDetailsParams.

namespace Android.BillingClient.Api;

public sealed partial class QueryProductDetailsParams : Java.Lang.Object
{
    QueryProductDetailsParams()
    {
    }

    public static Builder NewBuilder() => new Builder();
}
