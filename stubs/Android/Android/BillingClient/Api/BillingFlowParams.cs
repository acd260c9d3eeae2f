// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.BillingFlowParams, what a purchase flow is launched with.

namespace Android.BillingClient.Api;

public sealed partial class BillingFlowParams : Java.Lang.Object
{
    BillingFlowParams()
    {
    }

    public static Builder NewBuilder() => new Builder();
}
