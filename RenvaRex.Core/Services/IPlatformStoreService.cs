using RenvaRex.Core.Models.Monetization;

namespace RenvaRex.Core.Services;

/// <summary>
/// The device's app store, through which the membership subscription is bought.
/// </summary>
public interface IPlatformStoreService
{
    /// <summary>
    /// True when the store connection is up.
    /// </summary>
    Task<bool> ConnectAsync();

    /// <summary>
    /// Whether this device's store can sell subscriptions; needs a connection first.
    /// </summary>
    bool IsPurchaseSupported();

    /// <summary>
    /// Each offer of the subscription plan as a product; throws when the store is not connected or
    /// has no such plan.
    /// </summary>
    Task<IEnumerable<IStoreProduct>> GetProductsAsync(string planId, IEnumerable<string> productIds);

    /// <summary>
    /// Runs the store's purchase flow and returns the purchase token, or null when nothing was
    /// bought.
    /// </summary>
    Task<string> PurchaseProductAsync(IStoreProduct inAppProduct);
}
