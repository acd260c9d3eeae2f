// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.QueryProductDetailsParams.Product.Builder.

namespace Android.BillingClient.Api;

public sealed partial class QueryProductDetailsParams
{
    public sealed partial class Product
    {
        public sealed class Builder : Java.Lang.Object
        {
            internal Builder()
            {
            }

            public Builder SetProductId(string productId) => this;

            public Builder SetProductType(string productType) => this;

            /// <summary>
            /// Drops id and type, which Play Billing's Product keeps.
            /// </summary>
            public Product Build() => new Product();
        }
    }
}
