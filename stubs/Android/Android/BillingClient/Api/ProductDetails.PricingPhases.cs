// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.ProductDetails.PricingPhases, the phases of an offer.

namespace Android.BillingClient.Api;

public sealed partial class ProductDetails
{
    public sealed class PricingPhases : Java.Lang.Object
    {
        internal PricingPhases()
        {
        }

        public IList<PricingPhase> PricingPhaseList { get; } = new List<PricingPhase>();
    }
}
