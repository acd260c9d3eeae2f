/*
 * Fetches top lures for a set of fish species and turns them into feed list items: a big header
 * followed by one item per product. LoadAndBuildLureItems calls the gear service, stores the
 * result in _products and builds one buy-now command that every item shares. GetLoadedProductById
 * searches that stored list, so it only finds products from the last load that reached the
 * service.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.TackleGear;
using RenvaRex.Core.ViewModels.TackleGear.Utils;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

public class TopLuresViewModelComponent : ITopLuresViewModelComponent
{
    private readonly ITackleGearService _gearServices;
    private readonly ITackleGearListItemBuilder _listItemBuilder;
    private readonly ISellerActionService _sellerActionService;
    /// <summary>
    /// Starts empty so lookups before any load return null instead of failing.
    /// </summary>
    private IList<TackleGearProduct> _products = new List<TackleGearProduct>();

    public TopLuresViewModelComponent(
        ITackleGearService gearServices,
        ITackleGearListItemBuilder listItemBuilder,
        ISellerActionService sellerActionService)
    {
        _gearServices = gearServices;
        _listItemBuilder = listItemBuilder;
        _sellerActionService = sellerActionService;
    }

    public TackleGearProduct? GetLoadedProductById(string id)
    {
        return _products?.FirstOrDefault(c => c.Id == id);
    }

    public async Task<IEnumerable<ITackleGearItemViewModel>> LoadAndBuildLureItems(
        List<string> fishSpeciesIds,
        string? speciesName,
        TrackingContext? trackingContext,
        CancellationToken token)
    {
        // A null or empty id list returns no items without calling the service and leaves
        // _products as it was.
        if (fishSpeciesIds == null || fishSpeciesIds.Count() < 1)
            return new List<ITackleGearItemViewModel>();

        var products = await _gearServices.GetTopLuresForFishSpecies(fishSpeciesIds, token);
        _products = products;
        // Exactly one id names the species, e.g. ["a"] with "Bass" gives "Top Lures for Bass"; two
        // or more ids use the generic title.
        var sectionHeader = fishSpeciesIds.Count() == 1
            ? $"Top Lures for {speciesName}"
            : "Top Lures for Species";

        // Buy-now tracking is tagged with the "top_lures" section, built from the caller's
        // context.
        var context = TrackingContext.From(trackingContext).WithSection("top_lures");
        var buyNowCommand = new FAMvxAsyncCommand<GearSummaryItemViewModel>(async summary =>
        {
            await _sellerActionService.BuyNowAsync(summary, context);
        }, null, false);

        return BuildProductSummaryList(sectionHeader, products, buyNowCommand);
    }

    /// <summary>
    /// This is an iterator, so items are built only when the caller enumerates the result; the
    /// header appears only if there is at least one lure.
    /// </summary>
    private IEnumerable<ITackleGearItemViewModel> BuildProductSummaryList(
        string header,
        IList<TackleGearProduct> lures,
        MvvmCross.Commands.IMvxCommand<GearSummaryItemViewModel> buyNowCommand)
    {
        if (lures?.Count > 0)
            yield return new TackleGearBigHeaderItemViewModel(header);

        foreach (var l in lures)
        {
            yield return BuildProductItem(l, buyNowCommand);
        }
    }

    private ITackleGearItemViewModel BuildProductItem(TackleGearProduct gear, MvvmCross.Commands.IMvxCommand<GearSummaryItemViewModel> buyNowCommand)
    {
        return _listItemBuilder.BuildDataItem(gear, buyNowCommand, false, false, true, true);
    }
}
