using RenvaRex.Core.Models.Monetization;
using RenvaRex.Core.Services.Memberships;

namespace RenvaRex.Core.Services;

/// <summary>
/// Keeps the store subscriptions registered as pending and, on notify, checks each with the
/// backend (Google by purchase token, Apple by original transaction id). A subscription the
/// backend took is dropped; one whose check failed stays for the next notify. Notify runs in the
/// background and returns at once. A refresh loads the signed-in angler's own data and hands its
/// levels to the membership.
/// </summary>
public class AccountRefresherService : IAccountRefresherService
{
    private readonly IMembershipApiService _membershipApiService;
    private readonly ILog _log;
    private readonly IAnglersService _anglersService;
    private readonly IPreferences _preferences;
    private readonly IMembershipLevelService _membershipLevelService;
    private readonly object _lock = new object();
    private readonly List<(InAppProductPlatform Platform, string PurchaseToken)> _pending = new List<(InAppProductPlatform, string)>();

    public AccountRefresherService(IMembershipApiService membershipApiService, ILog log, IAnglersService anglersService,
        IPreferences preferences, IMembershipLevelService membershipLevelService)
    {
        _membershipApiService = membershipApiService;
        _log = log;
        _anglersService = anglersService;
        _preferences = preferences;
        _membershipLevelService = membershipLevelService;
    }

    public async Task RefreshAccountAsync(CancellationToken cancellationToken)
    {
        var myProfile = await _anglersService.GetUserProfile(_preferences.UserId, cancellationToken);
        _membershipLevelService.SetLevels(myProfile?.AccountLevel);
    }

    public void RegisterPendingSubscription(InAppProductPlatform platform, string purchaseToken)
    {
        lock (_lock)
        {
            if (!_pending.Contains((platform, purchaseToken)))
            {
                _pending.Add((platform, purchaseToken));
            }
        }
    }

    public void TryToNotifyPendingSubscriptions()
    {
        List<(InAppProductPlatform Platform, string PurchaseToken)> pending;
        lock (_lock)
        {
            pending = _pending.ToList();
        }

        Task.Run(async () =>
        {
            foreach (var subscription in pending)
            {
                try
                {
                    if (subscription.Platform == InAppProductPlatform.Apple)
                    {
                        await _membershipApiService.AppleSubscribeAsync(subscription.PurchaseToken, CancellationToken.None);
                    }
                    else
                    {
                        await _membershipApiService.GoogleSubscribeAsync(subscription.PurchaseToken, CancellationToken.None);
                    }

                    lock (_lock)
                    {
                        _pending.Remove(subscription);
                    }
                }
                catch (Exception exception)
                {
                    _log.Exception(exception);
                }
            }
        });
    }
}
