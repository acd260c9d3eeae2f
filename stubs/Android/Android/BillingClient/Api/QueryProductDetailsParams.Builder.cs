// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.QueryProductDetailsParams.Builder.

namespace Android.BillingClient.Api;

public sealed partial class QueryProductDetailsParams
{
    public sealed class Builder : Java.Lang.Object
    {
        internal Builder()
        {
        }

        public Builder SetProductList(IList<Product> productList) => this;

        public QueryProductDetailsParams Build() => new QueryProductDetailsParams();
    }
}
