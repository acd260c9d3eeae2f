// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.BillingFlowParams.ProductDetailsParams.Builder.

namespace Android.BillingClient.Api;

public sealed partial class BillingFlowParams
{
    public sealed partial class ProductDetailsParams
    {
        public sealed class Builder : Java.Lang.Object
        {
            internal Builder()
            {
            }

            public Builder SetProductDetails(ProductDetails productDetails) => this;

            public Builder SetOfferToken(string offerToken) => this;

            /// <summary>
            /// Drops the product and offer token, which Play Billing's params carry.
            /// </summary>
            public ProductDetailsParams Build() => new ProductDetailsParams();
        }
    }
}
