/*
 * Builds the "Recent" section of a location search list from stored map searches and lets each row
 * delete its own entry. Initialize must supply the owning list component first, because building
 * and removing both go through its Items collection. BuildRecentlyUsedAsync loads the stored
 * searches, keeps the usable ones and appends a header plus one data row per search. The loaded
 * list is cached, so GetRecent, GetResult and row removal can map a row id back to its stored
 * search.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Maps.Utils;
using MvvmCross.Commands;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;

namespace RenvaRex.Core.ViewModels.Searches.Components;

public class RecentlyUsedLocationsComponent : IRecentlyUsedLocationsComponent
{
    private readonly IListItemBuilder _listItemBuilder;
    private readonly IMapIconsHelper _iconsHelper;
    private readonly IPreferences _preferences;
    private readonly IDistanceConverter _distanceConverter;
    private readonly ISearchRecentlyUsedManager _recentlyUsedManager;
    /// <summary>
    /// Assigned only by Initialize, so building or removing before that call fails on a null
    /// reference.
    /// </summary>
    private ILocationSearchListViewModelComponent _viewModel;

    private IMvxCommand<FAListDataItem> _removeItemCommand { get; }
    private IList<RecentlyUsedSearch<MapSearchModel>> _recentlyUsedSearchs;
    public IEnumerable<RecentlyUsedSearch<MapSearchModel>> RecentlyUsedSearchs => _recentlyUsedSearchs;

    public RecentlyUsedLocationsComponent(
            ISearchRecentlyUsedManager recentlyUsedManger,
            IMapIconsHelper iconsHelper,
            IListItemBuilder listItemBuilder,
            IPreferences preferences,
            IUnitConversionFactory unitConversionFactory
    )
    {
        _listItemBuilder = listItemBuilder;
        _iconsHelper = iconsHelper;
        _preferences = preferences;
        _recentlyUsedManager = recentlyUsedManger;
        _distanceConverter = unitConversionFactory.CreateDistanceConverter();
        _removeItemCommand = new FAMvxAsyncCommand<FAListDataItem>(RemoveRecentlyUsed);
    }

    public virtual void Initialize(ILocationSearchListViewModelComponent viewModel) =>
        _viewModel = viewModel ?? throw new System.ArgumentNullException(nameof(viewModel));

    public async Task BuildRecentlyUsedAsync(CancellationToken cancellationToken)
    {
        // When the section is hidden or cancelled, the cached list is left as it was and nothing
        // is added.
        if (_viewModel.HideRecent || cancellationToken.IsCancellationRequested)
            return;

        var mixedItems = new List<IFAItem>();
        _recentlyUsedSearchs = _recentlyUsedManager.Get<MapSearchModel>(SearchType.MapSearch, 30);

        // With a null or empty result, only an empty list reaches AddRangeAsync, so no header is
        // shown.
        if (_recentlyUsedSearchs?.Count > 0)
        {
            // Keeps term entries with non-blank text and result entries with a non-null Result;
            // the header is still added if every entry is filtered out.
            var recentlyUsed = _recentlyUsedSearchs.Where(c => c is not null && ((c.Type == RecentType.SearchTerm &&
                    !string.IsNullOrWhiteSpace(c.SearchTerm)) || (c.Type == RecentType.Result && c.Result != null)))
                .Select(c => _listItemBuilder.BuildDataItem(c, BuildMapSearchItem, _removeItemCommand));

            mixedItems.Add(new FAListHeaderItem { Title = Strings.Recent });
            mixedItems.AddRange(recentlyUsed.OfType<IFAItem>());
        }

        await _viewModel.Items.AddRangeAsync(mixedItems, cancellationToken);
    }

    /// <summary>
    /// Matches a row id against either the search term or the result id; results sort first, so if
    /// "x" matches both a term and a result, the result entry is returned. Returns null before the
    /// first build.
    /// </summary>
    public RecentlyUsedSearch<MapSearchModel> GetRecent(string id) =>
        RecentlyUsedSearchs?
            .Where(g => g.SearchTerm == id || g.Result?.Id == id)
            .OrderBy(g => g.Type == RecentType.Result ? 0 : 1)
            .FirstOrDefault();

    /// <summary>
    /// Looks only at result entries and returns their model, or null if none matches.
    /// </summary>
    public MapSearchModel GetResult(string id) =>
        RecentlyUsedSearchs?.FirstOrDefault(g => g.Result?.Id == id)?.Result;

    private FAListDataItem BuildMapSearchItem(IReadonlyEntity mapItem) =>
        _listItemBuilder.BuildDataItem(mapItem, _iconsHelper.GetListingImageName, ConvertDistance, null);

    private string ConvertDistance(double value) => _distanceConverter.GetString(_preferences.UserPreferences.DistanceUnit.Id, value, 1);

    /// <summary>
    /// Removes the entry from storage first and then from the list; if the id matches no cached
    /// search, neither is changed.
    /// </summary>
    private async Task RemoveRecentlyUsed(FAListDataItem item)
    {
        var recentSearch = GetRecent(item.Id);
        if (recentSearch is not null)
        {
            _recentlyUsedManager.Remove<MapSearchModel>(SearchType.MapSearch, recentSearch);
            await _viewModel.Items.RemoveAsync(item, CancellationToken.None);
        }
    }
}
