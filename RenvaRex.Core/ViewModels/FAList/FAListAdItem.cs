using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.Searches.Items;

namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// An ad row in an FA list: a placeholder until its connector fills AdData with a loaded ad.
/// </summary>
public class FAListAdItem : UnifiedAdItemViewModel, IFAItem
{
    public FAListAdItem(string responseId, MembershipDiscoveryPlacements membershipDiscoveryPlacement, bool shouldShowGetVip)
        : base(responseId, membershipDiscoveryPlacement, shouldShowGetVip)
    {
    }
}
