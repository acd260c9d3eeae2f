// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.BillingResponseCode.

namespace Android.BillingClient.Api;

public enum BillingResponseCode
{
    ServiceTimeout = -3,
    FeatureNotSupported = -2,
    ServiceDisconnected = -1,
    Ok = 0,
    UserCancelled = 1,
    ServiceUnavailable = 2,
    BillingUnavailable = 3,
    Error = 6,
}
