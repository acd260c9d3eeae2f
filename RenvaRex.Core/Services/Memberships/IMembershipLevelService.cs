using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;

namespace RenvaRex.Core.Services.Memberships;

/// <summary>
/// The user's membership: which features it enables, where the upgrade may be advertised, and
/// the way to the upgrade overview.
/// </summary>
public interface IMembershipLevelService
{
    MembershipLevels Levels { get; }

    /// <summary>
    /// Takes the levels of the signed-in account's own data (none when it carries none) and
    /// publishes MembershipLevelsChangedMessage.
    /// </summary>
    void SetLevels(MembershipLevels levels);

    MembershipVipSubscription VipSubscription { get; }

    MembershipFeatureParameters FeatureParameters { get; }

    bool IsEnabled(MembershipType membershipType);

    bool IsEnabled(Feature feature);

    /// <summary>
    /// True when the upgrade may be advertised at the placement (the user does not have it yet).
    /// </summary>
    bool IsAdvertisable(MembershipDiscoveryPlacements placement);

    bool IsEnabledOrAdvertisable(Feature feature, MembershipDiscoveryPlacements placement);

    Task NavigateToUpgradeOverviewAsync(MembershipDiscoveryPlacements placing);

    /// <summary>
    /// contextEntityType names the kind of entity the user was looking at, when there is one.
    /// </summary>
    Task NavigateToUpgradeOverviewAsync(Feature feature, MembershipDiscoveryPlacements placing, EntityType? contextEntityType = null);
}
