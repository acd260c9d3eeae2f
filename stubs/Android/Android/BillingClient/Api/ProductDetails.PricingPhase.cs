// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.ProductDetails.PricingPhase, one price period of an offer.

namespace Android.BillingClient.Api;

public sealed partial class ProductDetails
{
    public sealed class PricingPhase : Java.Lang.Object
    {
        internal PricingPhase()
        {
        }

        public long PriceAmountMicros { get; }

        public string PriceCurrencyCode { get; }

        public string FormattedPrice { get; }

        public int BillingCycleCount { get; }

        public string BillingPeriod { get; }
    }
}
