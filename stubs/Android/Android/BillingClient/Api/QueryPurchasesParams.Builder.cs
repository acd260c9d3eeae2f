// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.QueryPurchasesParams.Builder.

namespace Android.BillingClient.Api;

public sealed partial class QueryPurchasesParams
{
    public sealed class Builder : Java.Lang.Object
    {
        internal Builder()
        {
        }

        public Builder SetProductType(string productType) => this;

        public QueryPurchasesParams Build() => new QueryPurchasesParams();
    }
}
