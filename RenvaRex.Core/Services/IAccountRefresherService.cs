using RenvaRex.Core.Models.Monetization;

namespace RenvaRex.Core.Services;

/// <summary>
/// Hands store subscriptions that the backend has not yet been told of to the account.
/// </summary>
public interface IAccountRefresherService
{
    /// <summary>
    /// Keeps the purchase token until the next notify.
    /// </summary>
    void RegisterPendingSubscription(InAppProductPlatform platform, string purchaseToken);

    /// <summary>
    /// Tells the backend of every registered subscription.
    /// </summary>
    void TryToNotifyPendingSubscriptions();

    /// <summary>
    /// Loads the signed-in angler's own data and sets the membership levels it carries.
    /// </summary>
    Task RefreshAccountAsync(CancellationToken cancellationToken);
}
