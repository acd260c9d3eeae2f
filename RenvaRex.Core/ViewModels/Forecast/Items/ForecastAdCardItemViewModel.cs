using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.Searches.Items;

namespace RenvaRex.Core.ViewModels.Forecast.Items;

/// <summary>
/// An ad card among the forecast cards, at the placement the forecast asked for.
/// </summary>
public class ForecastAdCardItemViewModel : UnifiedAdItemViewModel, IForecastCardItemViewModel
{
    public ForecastAdCardItemViewModel(string responseId, ForecastAdPlacementPosition placement,
        MembershipDiscoveryPlacements membershipDiscoveryPlacement, bool shouldShowGetVip)
        : base(responseId, membershipDiscoveryPlacement, shouldShowGetVip)
    {
        Placement = placement;
    }

    public ForecastAdPlacementPosition Placement { get; }
}
