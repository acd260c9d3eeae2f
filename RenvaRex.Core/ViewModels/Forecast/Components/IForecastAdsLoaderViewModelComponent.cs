/*
 * A banner ad component for forecast cards. Initialize takes a lifetime token and an async
 * callback that receives ad cards. SetVisibleToken sets a visibility token, and BuildAdItem makes
 * a card for each placement under a list token.
 */
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.ViewModels.Forecast.Items;
using RenvaRex.Core.Utilities.Marketing.Data;

namespace RenvaRex.Core.ViewModels.Forecast.Components;

public interface IForecastAdsLoaderViewModelComponent : IBannerAdsViewModelComponent
{
    void ReturnLoaders();
    void Initialize(CancellationToken aliveToken, Func<ForecastAdCardItemViewModel, Task> replaceItem);
    void SetVisibleToken(CancellationToken visibleCancellationToken);
    void RefreshExternalAds();

    ForecastAdCardItemViewModel BuildAdItem(ForecastAdPlacementPosition placement, string responseId, CancellationToken listCancellationToken);
}
