// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.ProductDetails; billing is unavailable here, so no product is ever returned.

namespace Android.BillingClient.Api;

public sealed partial class ProductDetails : Java.Lang.Object
{
    readonly List<SubscriptionOfferDetails> _subscriptionOfferDetails = new();

    internal ProductDetails()
    {
    }

    public IList<SubscriptionOfferDetails> GetSubscriptionOfferDetails() => _subscriptionOfferDetails;
}
