/*
 * Ad component for gear-used tag lists, extending IBannerAdsViewModelComponent: Initialize binds
 * the tackle gear item collection and a lifetime token, SetupExternalAds takes one
 * TackleGearAdItemViewModel with its token, and SetVisibilityToken supplies a visibility token.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using RenvaRex.Core.ViewModels.TackleGear.Utils.Items;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils;

public interface IFeedPostItemGearUsedTagAdsViewModelComponent : IBannerAdsViewModelComponent
{
    void SetVisibilityToken(CancellationToken visibleCancellationToken);
    void RefreshExternalAds();
    void Initialize(FAObservableCollection<ITackleGearItemViewModel> items, CancellationToken aliveToken);
    void SetupExternalAds(TackleGearAdItemViewModel adItem, CancellationToken cancellationToken);
}
