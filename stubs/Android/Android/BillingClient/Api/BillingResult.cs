// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.BillingResult, the outcome of a billing call.

namespace Android.BillingClient.Api;

public sealed class BillingResult : Java.Lang.Object
{
    internal BillingResult(BillingResponseCode responseCode, string debugMessage)
    {
        ResponseCode = responseCode;
        DebugMessage = debugMessage;
    }

    public BillingResponseCode ResponseCode { get; }

    public string DebugMessage { get; }
}
