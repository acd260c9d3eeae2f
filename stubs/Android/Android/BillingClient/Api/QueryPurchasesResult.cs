// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.QueryPurchasesResult, the answer to a purchases query.

namespace Android.BillingClient.Api;

public sealed class QueryPurchasesResult : Java.Lang.Object
{
    internal QueryPurchasesResult(BillingResult result, IList<Purchase> purchases)
    {
        Result = result;
        Purchases = purchases;
    }

    public BillingResult Result { get; }

    public IList<Purchase> Purchases { get; }
}
