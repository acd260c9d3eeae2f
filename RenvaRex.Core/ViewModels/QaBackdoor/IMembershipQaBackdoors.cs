/*
 * Reads, writes and toggles QA overrides for membership claims and advertising placements, each
 * through the IPreferences passed in. The claim methods are generic over the feature enum, so
 * either feature enum can be given. The toggle methods return a status.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;

namespace RenvaRex.Core.ViewModels.QaBackdoor;

public interface IMembershipQaBackdoors
{
    QaMembershipClaimStatus GetHasClaimFor<TEnum>(IPreferences preferences, TEnum feature);
    QaMembershipStatus GetIsAdvertisableFor(IPreferences preferences, MembershipDiscoveryPlacements placement);
    void SetHasClaimFor<TEnum>(IPreferences preferences, TEnum feature, QaMembershipClaimStatus value);
    void SetIsAdvertisableFor(IPreferences preferences, MembershipDiscoveryPlacements placement, QaMembershipStatus value);
    QaMembershipClaimStatus ToogleHasClaimFor<TEnum>(IPreferences preferences, TEnum feature);
    QaMembershipClaimStatus ToogleHasClaimForNonAdvertisables<TEnum>(IPreferences preferences, TEnum feature);
    QaMembershipStatus ToogleIsAdvertisableFor(IPreferences preferences, MembershipDiscoveryPlacements placement);
}
