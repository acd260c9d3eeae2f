// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.BillingFlowParams.Builder.

namespace Android.BillingClient.Api;

public sealed partial class BillingFlowParams
{
    public sealed class Builder : Java.Lang.Object
    {
        internal Builder()
        {
        }

        /// <summary>
        /// The list is dropped here; Play Billing keeps it for the flow.
        /// </summary>
        public Builder SetProductDetailsParamsList(IList<ProductDetailsParams> productDetailsParamsList) => this;

        public Builder SetObfuscatedAccountId(string obfuscatedAccountId) => this;

        public Builder SetObfuscatedProfileId(string obfuscatedProfileId) => this;

        public BillingFlowParams Build() => new BillingFlowParams();
    }
}
