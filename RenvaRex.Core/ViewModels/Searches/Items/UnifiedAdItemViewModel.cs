using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Marketing;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Searches.Items;

/// <summary>
/// An ad row in a list. The connector fills AdData once an ad arrives and clears it when the ad is
/// discarded; until then the row is a placeholder.
/// </summary>
public class UnifiedAdItemViewModel : MvxNotifyPropertyChanged, IListItem, IAdConnectedItem, IResponseEntity
{
    private IUnifiedAdData _adData;

    public UnifiedAdItemViewModel(string responseId, MembershipDiscoveryPlacements membershipDiscoveryPlacement, bool shouldShowGetVip)
    {
        ResponseId = responseId;
        MembershipDiscoveryPlacement = membershipDiscoveryPlacement;
        ShouldShowGetVip = shouldShowGetVip;
    }

    public string ResponseId { get; }
    public MembershipDiscoveryPlacements MembershipDiscoveryPlacement { get; }
    public bool ShouldShowGetVip { get; }

    public IAdConnector AdConnector { get; set; }

    public IUnifiedAdData AdData
    {
        get => _adData;
        set => SetProperty(ref _adData, value);
    }

    public IUnifiedAdData GetAdData() => AdData;
}
