/*
 * Ad row that reuses the unified ad item unchanged. It adds only the tackle gear item interface,
 * so ads can sit in tackle gear lists beside gear, setup, action and message items.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Items;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils.Items
{
    public class TackleGearAdItemViewModel : UnifiedAdItemViewModel, ITackleGearItemViewModel
    {
        public TackleGearAdItemViewModel(string responseId, MembershipDiscoveryPlacements membershipDiscoveryPlacement, bool shouldShowGetVip) : base(responseId, membershipDiscoveryPlacement, shouldShowGetVip)
        {
        }
    }
}
