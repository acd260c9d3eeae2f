/*
 * Builds the search landing list: a loading indicator at the top, a "Nearby" section of locations
 * around the device, and a "Recent Searches" section from stored map searches. LoadDataAsync shows
 * the indicator, runs both loads concurrently, then clears it. Each built item carries a bag of
 * callbacks that routes taps back to the private handlers. Those handlers raise OnTermSelected,
 * OnItemSelected or OnShowDetailsSelected, or delete a recent entry. Each section is created once
 * here, and every later update targets exactly one section, so the two loads never overwrite each
 * other.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.GlobalSearch.Data;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Components;

public class GlobalSearchLandingListViewModelComponent : IGlobalSearchLandingListViewModelComponent
{
    private readonly ISearchRecentlyUsedManager _recentlyUsedManager;
    private readonly ILocationsService _locationsApiService;
    private readonly ILocationService _locationGeoService;
    private readonly IGlobalSearchItemBuilder _itemBuilder;
    private readonly IListSection<IListItem> _recentSearchSection;
    private readonly IListSection<IListItem> _nearbySection;
    private readonly IListSection<IListItem> _loadingSection;
    
    public event AsyncEventHandler<GlobalSearchTermSelectedEventArgs> OnTermSelected;
    public event AsyncEventHandler<GlobalSearchItemSelectedEventArgs> OnItemSelected;
    public event AsyncEventHandler<GlobalSearchItemSelectedEventArgs> OnShowDetailsSelected;
    
    public FAObservableCollection<IListItem> Items { get; } = [];
    
    public GlobalSearchLandingListViewModelComponent(
        ISearchRecentlyUsedManager recentlyUsedManager,
        ILocationsService locationsService,
        ILocationService locationGeoService,
        IGlobalSearchItemBuilder itemBuilder,
        IFAMvxMessenger messenger)
    {
        this._recentlyUsedManager = recentlyUsedManager;
        this._locationsApiService = locationsService;
        this._locationGeoService = locationGeoService;
        this._itemBuilder = itemBuilder;

        // Sections are fixed at construction; later batch updates name a section rather than
        // positions in Items.
        _loadingSection = Items.CreateTopSection();
        _recentSearchSection = Items.CreateBottomSection();
        _nearbySection = Items.CreateBottomSection();
    }

    public async Task LoadDataAsync(CancellationToken cancellationToken)
    {
        await Items.BatchUpdate(_loadingSection)
            .Add(new LoadingIndicatorListItem())
            .ApplyAsync(cancellationToken);

        var tasks = new[]
        {
            LoadNearby(cancellationToken),
            LoadRecentlyUsed(cancellationToken)
        };

        // Both loads run at the same time and each fills its own section, so whichever finishes
        // first shows first. The indicator is cleared even if either one throws.
        try
        {
            await Task.WhenAll(tasks);
        }
        finally
        {
            // CancellationToken.None lets the indicator be removed even when the load token has
            // already been cancelled.
            await Items.BatchUpdate(_loadingSection).Clear().ApplyAsync(CancellationToken.None);
        }
    }

    private async Task LoadNearby(CancellationToken cancellationToken)
    {
        // A null response or missing coordinates leaves the nearby section untouched.
        var coordinates = (await _locationGeoService.GetLocationAsync(LocationRequest.Any, cancellationToken))?.Coordinates;
        if (coordinates is null)
            return;

        // Asks for three site types with a limit of 20 and uses only the first element of the
        // returned tuple.
        var nearbyLocations = (await _locationsApiService.GetLocations(coordinates.Latitude,
            coordinates.Longitude,
            [SiteTypes.BodyOfWater, SiteTypes.Buoy, SiteTypes.Gauge],
            80467, 20, string.Empty, cancellationToken)).Item1;

        var bag = new SearchActionsBag(SelectedAction, ShowDetailsAsync);
        // Lazy: the items are built only when Switch enumerates them.
        var nearbyItems = nearbyLocations
            .Select(c => _itemBuilder.BuildNearbyItem(c, bag));

        // Switch replaces the section's contents; an empty result yields no header either.
        await Items.BatchUpdate(_nearbySection)
            .Switch(WithHeader(nearbyItems, "Nearby"))
            .ApplyAsync(cancellationToken);
    }
    
    private async Task LoadRecentlyUsed(CancellationToken cancellationToken)
    {
        var bag = new RecentActionsBag(RemoveRecentlyUsed, RecentItemSelected);
        // Reads up to 30 map-search entries. It keeps term entries with non-blank text and result
        // entries with a result, so RecentItemSelected always has data to send.
        var recentlyUsedItems = _recentlyUsedManager.Get<Models.Maps.MapSearchModel>(SearchType.MapSearch, 30)
            .Where(c => c != null && ((c.Type == RecentType.SearchTerm && !string.IsNullOrWhiteSpace(c.SearchTerm)) ||
                                      (c.Type == RecentType.Result && c.Result is not null)))
            .Select(c => _itemBuilder.BuildRecentItem(c, bag));

        await Items.BatchUpdate(_recentSearchSection)
            .Switch(WithHeader(recentlyUsedItems, "Recent Searches"))
            .ApplyAsync(cancellationToken);
    }

    /// <summary>
    /// Peeks at the first element before yielding the header, so [a, b] becomes [Header, a, b] and
    /// [] stays []. A single enumerator avoids running the deferred Select twice.
    /// </summary>
    private static IEnumerable<IListItem> WithHeader(IEnumerable<IListItem> items, string header)
    {
        using var enumerator = items.GetEnumerator();
        if (!enumerator.MoveNext())
            yield break;

        yield return new HeaderListItem
        {
            Name = header
        };
        
        do
            yield return enumerator.Current;
        while (enumerator.MoveNext());
    }
    
    /// <summary>
    /// A null item, a null source or any other type does nothing.
    /// </summary>
    private async Task RecentItemSelected(IGlobalSearchRecentListItem item)
    {
        switch (item?.SourceItem?.Type)
        {
            case RecentType.SearchTerm:
                if (OnTermSelected is not null)
                    await OnTermSelected.Invoke(this, new GlobalSearchTermSelectedEventArgs(item.SourceItem.SearchTerm));
                break;
            
            case RecentType.Result:
                if (OnItemSelected is not null)
                    await OnItemSelected.Invoke(this, new GlobalSearchItemSelectedEventArgs(item.SourceItem.Result));
                break;
        }
    }
    
    private async Task SelectedAction(GlobalSearchListItemViewModel item)
    {
        // With no subscriber, or with no source entity, the tap is ignored.
        if (OnItemSelected is null || item?.SourceItem is null)
            return;

        await OnItemSelected.Invoke(this, new GlobalSearchItemSelectedEventArgs(item.SourceItem));
    }

    private async Task ShowDetailsAsync(GlobalSearchListItemViewModel item)
    {
        if (OnShowDetailsSelected is null || item?.SourceItem is null)
            return;

        await OnShowDetailsSelected.Invoke(this, new GlobalSearchItemSelectedEventArgs(item.SourceItem));
    }

    /// <summary>
    /// Removes the entry from storage first, then from the visible section. CancellationToken.None
    /// keeps that update from being cancelled.
    /// </summary>
    private async Task RemoveRecentlyUsed(IGlobalSearchRecentListItem item)
    {
        var source = item?.SourceItem;
        if (source is not null)
        {
            _recentlyUsedManager.Remove<Models.Maps.MapSearchModel>(SearchType.MapSearch, source);
            await Items.BatchUpdate(_recentSearchSection)
                .Remove(item)
                .ApplyAsync(CancellationToken.None);
        }
    }
}
