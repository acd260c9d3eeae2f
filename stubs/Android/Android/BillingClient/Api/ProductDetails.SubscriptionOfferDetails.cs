// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.ProductDetails.SubscriptionOfferDetails, one offer of a subscription.

namespace Android.BillingClient.Api;

public sealed partial class ProductDetails
{
    public sealed class SubscriptionOfferDetails : Java.Lang.Object
    {
        internal SubscriptionOfferDetails()
        {
        }

        public string BasePlanId { get; }

        public string OfferId { get; }

        public string OfferToken { get; }

        public PricingPhases PricingPhases { get; } = new PricingPhases();
    }
}
