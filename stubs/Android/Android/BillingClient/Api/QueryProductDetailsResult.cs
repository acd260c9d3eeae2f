// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.QueryProductDetailsResult, the answer to a product details query.

namespace Android.BillingClient.Api;

public sealed class QueryProductDetailsResult : Java.Lang.Object
{
    internal QueryProductDetailsResult(BillingResult result, IList<ProductDetails> productDetails)
    {
        Result = result;
        ProductDetails = productDetails;
    }

    public BillingResult Result { get; }

    public IList<ProductDetails> ProductDetails { get; }
}
