// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.QueryPurchasesParams.

namespace Android.BillingClient.Api;

public sealed partial class QueryPurchasesParams : Java.Lang.Object
{
    QueryPurchasesParams()
    {
    }

    public static Builder NewBuilder() => new Builder();
}
