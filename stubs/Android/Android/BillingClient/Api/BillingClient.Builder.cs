// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.BillingClient.Builder.

namespace Android.BillingClient.Api;

public sealed partial class BillingClient
{
    public sealed class Builder : Java.Lang.Object
    {
        Action<BillingResult, IList<Purchase>> _purchasesUpdated;

        internal Builder()
        {
        }

        public Builder SetListener(Action<BillingResult, IList<Purchase>> purchasesUpdated)
        {
            _purchasesUpdated = purchasesUpdated;
            return this;
        }

        public Builder EnablePendingPurchases() => this;

        /// <summary>
        /// Never throws here; Play Billing's build fails without a listener.
        /// </summary>
        public BillingClient Build() => new BillingClient(_purchasesUpdated);
    }
}
