/*
 * A banner ad component for the activity feed. Initialize takes the feed's item collection and a
 * lifetime token, SetupExternalAds handles one page of items, and a separate token tracks
 * visibility.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils;

public interface IActivityAdsViewModelComponent : IBannerAdsViewModelComponent
{
    void SetVisibilityToken(CancellationToken visibleCancellationToken);
    void RefreshExternalAds();
    void Initialize(FAObservableCollection<IFAItem> items, CancellationToken aliveToken);
    void SetupExternalAds(IReadOnlyList<IFAItem> pageItems, CancellationToken cancellationToken);
}
