/*
 * Ad component for the feed, extending IBannerAdsViewModelComponent. Initialize receives ad units,
 * the shared item collection and a lifetime token, and SetupExternalAds takes each page of items,
 * its unfiltered models and the page number.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

public interface IFeedAdsViewModelComponent : IBannerAdsViewModelComponent
{
    void SetVisibilityToken(CancellationToken visibleCancellationToken);
    void RefreshExternalAds();
    void SetupExternalAds(IReadOnlyList<IFAItem> modelPage, IList<FeedItem> unfilteredPage, int pageNumber, CancellationToken feedCancellationToken);
    void Initialize(IReadOnlyList<string> adUnits, FAObservableCollection<IFAItem> items, CancellationToken aliveToken);
}
