// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.BillingFlowParams.ProductDetailsParams, the product and offer to buy.

namespace Android.BillingClient.Api;

public sealed partial class BillingFlowParams
{
    public sealed partial class ProductDetailsParams : Java.Lang.Object
    {
        ProductDetailsParams()
        {
        }

        public static Builder NewBuilder() => new Builder();
    }
}
