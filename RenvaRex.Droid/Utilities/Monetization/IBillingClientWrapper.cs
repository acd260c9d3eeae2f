/*
 * Wraps a Google Play Billing client as awaitable calls to connect, disconnect, query purchases
 * and product details, launch the purchase flow and check feature support; purchase changes arrive
 * through the PurchasesUpdated event.
 */
using Android.BillingClient.Api;

namespace RenvaRex.Droid.Utilities.Monetization;

public interface IBillingClientWrapper
{
    Task<bool> ConnectAsync();
    Task DisconnectAsync();
    bool IsConnected { get; }
    Task<QueryPurchasesResult> QueryPurchasesAsync(QueryPurchasesParams purchasesParams);
    Task<QueryProductDetailsResult> QueryProductDetailsAsync(QueryProductDetailsParams productDetailsParams);
    BillingResult LaunchBillingFlow(Android.App.Activity activity, BillingFlowParams billingFlowParams);
    BillingResult IsFeatureSupported(string feature);
    event Action<BillingResult, IList<Purchase>> PurchasesUpdated;
}
