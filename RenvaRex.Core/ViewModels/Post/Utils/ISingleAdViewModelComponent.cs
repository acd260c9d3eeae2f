/*
 * Shows a single banner ad and extends the banner ads component. Initialize takes the ad unit, a
 * membership placement and a lifetime token. ReadyToDisplayAd receives the placeholder and
 * response ids.
 */
using System.Threading;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Marketing.Data;

namespace RenvaRex.Core.ViewModels.Post.Utils;

public interface ISingleAdViewModelComponent : IBannerAdsViewModelComponent
{
    AdItemViewModel AdItemViewModel { get; }
    bool DisplayGetVIP { get; }
    void Initialize(string adUnit, MembershipDiscoveryPlacements membershipPlacement, CancellationToken aliveToken);
    void ReadyToDisplayAd(string placeholderId, string responseId);
    void RefreshAd();
}
