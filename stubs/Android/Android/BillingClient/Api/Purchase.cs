// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.Purchase; billing is unavailable here, so none is ever made.

namespace Android.BillingClient.Api;

public sealed class Purchase : Java.Lang.Object
{
    internal Purchase()
    {
    }

    public string PurchaseToken { get; }

    public IList<string> Products { get; } = new List<string>();
}
