/*
 * Species-tag counterpart of the gear ad component, extending IBannerAdsViewModelComponent:
 * Initialize binds an IFAItem collection and a lifetime token, and SetupExternalAds takes one
 * FAListAdItem with its token.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils;

public interface IFeedPostItemSpeciesTagsAdsViewModelComponent : IBannerAdsViewModelComponent
{
    void SetVisibilityToken(CancellationToken visibleCancellationToken);
    void RefreshExternalAds();
    void Initialize(FAObservableCollection<IFAItem> items, CancellationToken aliveToken);
    void SetupExternalAds(FAListAdItem adItem, CancellationToken cancellationToken);
}
