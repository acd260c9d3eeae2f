// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.QueryProductDetailsParams.Product, one product to ask about.

namespace Android.BillingClient.Api;

public sealed partial class QueryProductDetailsParams
{
    public sealed partial class Product : Java.Lang.Object
    {
        Product()
        {
        }

        public static Builder NewBuilder() => new Builder();
    }
}
