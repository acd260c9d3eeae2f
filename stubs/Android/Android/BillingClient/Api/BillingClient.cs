// Stand-in for Google Play Billing (no Android workload here): Android.BillingClient.Api.BillingClient. Google Play billing is not on this machine: connecting reports BillingUnavailable, every call answers BillingUnavailable, queries find no products or purchases, and a purchase flow ends at once with BillingUnavailable.
using Android.App;
using Android.Content;

namespace Android.BillingClient.Api;

public sealed partial class BillingClient : Java.Lang.Object
{
    readonly Action<BillingResult, IList<Purchase>> _purchasesUpdated;

    BillingClient(Action<BillingResult, IList<Purchase>> purchasesUpdated)
    {
        _purchasesUpdated = purchasesUpdated;
    }

    static BillingResult Unavailable() => new BillingResult(BillingResponseCode.BillingUnavailable, "Google Play billing is not available here.");

    public static Builder NewBuilder(Context context) => new Builder();

    public void StartConnection(Action<BillingResult> onBillingSetupFinished, Action onBillingServiceDisconnected)
    {
        onBillingSetupFinished(Unavailable());
    }

    public void EndConnection()
    {
    }

    public BillingResult IsFeatureSupported(string feature) => Unavailable();

    public Task<QueryProductDetailsResult> QueryProductDetailsAsync(QueryProductDetailsParams queryParams)
        => Task.FromResult(new QueryProductDetailsResult(Unavailable(), new List<ProductDetails>()));

    public Task<QueryPurchasesResult> QueryPurchasesAsync(QueryPurchasesParams queryParams)
        => Task.FromResult(new QueryPurchasesResult(Unavailable(), new List<Purchase>()));

    /// <summary>The flow cannot start; as Play Billing does, the failure also goes to the purchases-updated listener.</summary>
    public BillingResult LaunchBillingFlow(Activity activity, BillingFlowParams flowParams)
    {
        var result = Unavailable();
        _purchasesUpdated?.Invoke(result, null);
        return result;
    }
}
