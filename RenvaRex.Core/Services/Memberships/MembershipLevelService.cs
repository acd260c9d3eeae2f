using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.MyProfile.Utils;

namespace RenvaRex.Core.Services.Memberships;

/// <summary>
/// Membership checks of the signed-in user. Every gated feature needs VIP, except viewing any
/// post's insights, which is for ambassadors. The levels are those the account's own angler data
/// carries (none until it is loaded); the subscription is the one the device's store reports, and a
/// store that has sold nothing reports none. The upgrade overview is tracked with its placement and sells the VIP
/// subscription of the brand through the device's store; a store that cannot sell tells the user
/// so. A purchase does not change the levels: VIP comes with the account's grant.
/// </summary>
public class MembershipLevelService : IMembershipLevelService
{
    private static readonly TimeSpan FreeMaxVideoDuration = TimeSpan.FromSeconds(60);
    private static readonly TimeSpan VipMaxVideoDuration = TimeSpan.FromMinutes(5);

    private readonly IDeviceMembershipVipSubscriptionGetter _deviceSubscription;
    private readonly IUserInteraction _userInteraction;
    private readonly ILog _log;
    private readonly IPlatformStoreService _storeService;
    private readonly IBrandableCore _brandableCore;
    private readonly IFAMvxMessenger _messenger;

    public MembershipLevelService(IDeviceMembershipVipSubscriptionGetter deviceSubscription, IUserInteraction userInteraction, ILog log,
        IPlatformStoreService storeService, IBrandableCore brandableCore, IFAMvxMessenger messenger)
    {
        _deviceSubscription = deviceSubscription;
        _userInteraction = userInteraction;
        _log = log;
        _storeService = storeService;
        _brandableCore = brandableCore;
        _messenger = messenger;
    }

    public MembershipLevels Levels { get; private set; } = new MembershipLevels();

    public void SetLevels(MembershipLevels levels)
    {
        Levels = levels ?? new MembershipLevels();
        _messenger.Publish(new MembershipLevelsChangedMessage(this));
    }

    public MembershipVipSubscription VipSubscription => _deviceSubscription.GetSubscription();

    public MembershipFeatureParameters FeatureParameters => new MembershipFeatureParameters
    {
        MaxVideoDuration = IsEnabled(MembershipType.VIP) ? VipMaxVideoDuration : FreeMaxVideoDuration
    };

    /// <summary>
    /// VIP is granted by the account flag, a complimentary VIP only until its expiry date.
    /// </summary>
    public bool IsEnabled(MembershipType membershipType)
    {
        switch (membershipType)
        {
            case MembershipType.VIP:
                if (!Levels.IsVIP)
                {
                    return false;
                }

                var expiration = Levels.VipFlagExpirationDate?.ToDateTime();
                return !Levels.IsComplimentaryVip || expiration == null || expiration > DateTime.UtcNow;
            default:
                return false;
        }
    }

    public bool IsEnabled(Feature feature)
    {
        return feature switch
        {
            Feature.ViewAnyInsights => Levels.IsAmbassador,
            _ => IsEnabled(MembershipType.VIP)
        };
    }

    public bool IsAdvertisable(MembershipDiscoveryPlacements placement)
    {
        return !IsEnabled(MembershipType.VIP);
    }

    public bool IsEnabledOrAdvertisable(Feature feature, MembershipDiscoveryPlacements placement)
    {
        return IsEnabled(feature) || IsAdvertisable(placement);
    }

    public Task NavigateToUpgradeOverviewAsync(MembershipDiscoveryPlacements placing)
    {
        return ShowUpgradeOverviewAsync(null, placing, null);
    }

    public Task NavigateToUpgradeOverviewAsync(Feature feature, MembershipDiscoveryPlacements placing, EntityType? contextEntityType = null)
    {
        return ShowUpgradeOverviewAsync(feature, placing, contextEntityType);
    }

    private async Task ShowUpgradeOverviewAsync(Feature? feature, MembershipDiscoveryPlacements placing, EntityType? contextEntityType)
    {
        var properties = new Dictionary<string, string>
        {
            ["Placement"] = placing.ToString()
        };
        if (feature != null)
        {
            properties["Feature"] = feature.ToString();
        }
        if (contextEntityType != null)
        {
            properties["ContextEntityType"] = contextEntityType.ToString();
        }

        _log.TrackAction(nameof(MembershipLevelService), "UpgradeOverview", properties);

        if (!await _storeService.ConnectAsync() || !_storeService.IsPurchaseSupported())
        {
            await _userInteraction.ShowAlertSingleOptionAsync(Strings.PurchaseNotSupportedTitle, Strings.PurchaseNotSupportedDescription);
            return;
        }

        // The plan is the brand's VIP subscription; its base plan is the offer without an offer id.
        var planId = _brandableCore.IsDefaultBrand ? "renvarex_vip" : "fishingspots_vip";
        var products = (await _storeService.GetProductsAsync(planId, new[] { planId })).ToList();
        var product = products.FirstOrDefault(p => p.OfferId == null) ?? products.FirstOrDefault();
        var purchaseToken = product == null ? null : await _storeService.PurchaseProductAsync(product);

        _log.TrackAction(nameof(MembershipLevelService), purchaseToken == null ? "UpgradeNotPurchased" : "UpgradePurchased", properties);
    }
}
