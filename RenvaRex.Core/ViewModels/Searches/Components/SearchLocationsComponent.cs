/*
 * Location search list component built on the SearchViewModelComponent base, overriding its hooks
 * for page size, timer interval, continuous-search timeout, message icon, loading and list
 * building. LoadData calls the data loader with the current MapSearchArgs and pagination token. It
 * keeps the latest page and tags and accumulates every page into _searchResult, which a first page
 * resets. BuildListItems turns only the latest page into rows, and a null token from the loader
 * marks the end. After a finished search, a tag strip is built from the last tags if the view
 * model has none, and review messages rebuild matching rows.
 */
using RenvaRex.Core.Converters;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Maps.Utils;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.Searches.Data;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using RenvaRex.Core.ViewModels.Searches.Utils;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Converters.UnitConversion;

namespace RenvaRex.Core.ViewModels.Searches.Components;

public class SearchLocationsComponent
    : SearchViewModelComponent<LocationSearchListViewModelComponent, MapSearchArgs>, ISearchLocationsComponent
{
    private readonly IListItemBuilder _listItemBuilder;
    private readonly ILocationSearchListDataLoader _mapSearchListDataLoader;
    private readonly IMapIconsHelper _iconsHelper;
    private readonly IPreferences _preferences;
    private readonly IReviewSummaryUpdater _reviewSummaryUpdater;

    private readonly IDistanceConverter _distanceConverter;
    private readonly ILocationConverter _locationConverter;
    /// <summary>
    /// Tags from the most recent loader response, read by OnSearchFinishedAsync.
    /// </summary>
    private IList<string> _mapSearchLastTags;
    /// <summary>
    /// Only the latest page. BuildListItems and HasNoData read it, so rows are built page by page.
    /// </summary>
    private IList<MapSearchModel> _mapSearchLastPage;
    /// <summary>
    /// All pages of the current search, used by IndexOf and OnReviewMessage.
    /// </summary>
    private List<MapSearchModel> _searchResult;

    protected override int PageSize => 20;

    protected override int TimerInterval => 800;

    protected override int ContinuousSearchTimeout => 3000;

    /// <summary>
    /// Returns the field itself, and a first page assigns a new list, so a reference taken earlier
    /// keeps the old results.
    /// </summary>
    public IList<MapSearchModel> SearchResult => _searchResult;

    protected override string MessageIcon => "maps_gray";

    
    public SearchLocationsComponent(
        ICoreServices coreServices,
        IThrottleService throttleService,
        ILocationSearchListDataLoader mapSearchListDataLoader,
        IMapIconsHelper iconsHelper,
        IListItemBuilder listItemBuilder,
        IPreferences preferences,
        IUnitConversionFactory unitConversionFactory,
        IReviewSummaryUpdater reviewSummaryUpdater
        ) : base(coreServices, throttleService)
    {
        _listItemBuilder = listItemBuilder;
        _mapSearchListDataLoader = mapSearchListDataLoader;
        _iconsHelper = iconsHelper;
        _preferences = preferences;
        _reviewSummaryUpdater = reviewSummaryUpdater;

        _searchResult = new List<MapSearchModel>();

        _distanceConverter = unitConversionFactory.CreateDistanceConverter();
        _locationConverter = unitConversionFactory.CreateLocationConverter();
    }

    protected override IList<IFAItem> BuildListItems()
    {
        List<IFAItem> items = [];
        // A null or empty latest page gives an empty list.
        if (_mapSearchLastPage?.Any() == true)
        {
            foreach (MapSearchModel s in _mapSearchLastPage)
            {
                items.Add(_listItemBuilder.BuildDataItem(s, _iconsHelper.GetListingImageName, ConvertDistance, _viewModel.ShowDetailsCommand, 0));
            }
        }

        return items;
    }

    protected override async Task HandleEmptySearchTermAsync(CancellationToken cancellationToken)
    {
        await base.HandleEmptySearchTermAsync(cancellationToken);

        // Clearing Tags makes the next OnSearchFinishedAsync build a fresh tag strip.
        _viewModel.Tags = null;
    }

    protected override bool HasReachedEnd()
    {
        // The loader returns a null token both for the last page and for a blank search term.
        return _paginationToken == null;
    }

    private string ConvertDistance(double value)
    {
        return _distanceConverter.GetString(_preferences.UserPreferences.DistanceUnit.Id, value, 1);
    }

    protected override async Task LoadData(CancellationToken cancellationToken)
    {
        // A first page starts a new accumulated list, and later pages append to it.
        if (_isFirstPage)
        {
            _searchResult = new List<MapSearchModel>();
        }

        (MapSearchResult result, string token) = await _mapSearchListDataLoader.Search(_args.SearchTerm, _args.SelectedTag, _args.MapRegion, _args.MyLocation, _paginationToken, cancellationToken);

        // On cancellation the previous page, tags and token are kept.
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        _mapSearchLastTags = result.Tags;
        _mapSearchLastPage = result.Items;
        _paginationToken = token;

        if (_isFirstPage)
        {
            // If the search term parses as coordinates, a synthetic Coordinate entry goes to the
            // top of the first page and so also into _searchResult. For example, 10.5 and 20.25
            // give the Id "10.5+20.25" in current-culture number formatting.
            Coordinate coordinates = _locationConverter.Parse(_args.SearchTerm);

            if (coordinates != null)
            {
                _mapSearchLastPage.Insert(0, new MapSearchModel()
                {
                    Id = $"{coordinates.Latitude}+{coordinates.Longitude}",
                    Title = "Coordinates",
                    LocationInfo = new LocationInfo(coordinates),
                    Type = EntityType.Coordinate,
                });
            }
        }

        _searchResult.AddRange(_mapSearchLastPage);
    }

    protected override async Task OnSearchFinishedAsync(CancellationToken cancellationToken)
    {
        await base.OnSearchFinishedAsync(cancellationToken);

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // The strip is built only when no tags exist. Display names are upper-cased, and the
        // original value is kept for the search.
        if (_viewModel.Tags == null)
        {
            List<TagListItem> list = _mapSearchLastTags.Select(t => new TagListItem() { Name = t.ToUpper(), OriginalValue = t }).ToList();

            // "ALL" is prepended and preselected only when the accumulated results are non-empty.
            if (_searchResult?.Any() == true)
            {
                list.Insert(0, new TagListItem() { Name = "ALL", Selected = true, OriginalValue = "ALL" });
            }

            if (_viewModel.Tags == null)
            {
                _viewModel.Tags = new FAObservableCollection<TagListItem>(list);
            }
            else
            {
                await _viewModel.Tags.SwitchToAsync(new List<TagListItem>(list), cancellationToken);
            }

            // The selection is "ALL" when it was added, otherwise the first real tag, or null when
            // there are no tags.
            _viewModel.SelectedTag = _viewModel.Tags.FirstOrDefault();
        }
    }

    protected override bool HasNoData()
    {
        // Judged from the latest page only, not from the accumulated results.
        return _mapSearchLastPage?.Any() != true;
    }

    protected override async Task PrepareAsync(CancellationToken cancellationToken)
    {
        // The search list is replaced by a single placeholder while loading.
        await _viewModel.SearchItems.SwitchToAsync(new List<IFAItem>() { new FAListPlaceholderItem() }, cancellationToken);
    }

    protected override async Task PrepareForContinuousAsync(IList<IFAItem> newList)
    {
        await base.PrepareForContinuousAsync(newList);

        // The view model's tags are cleared after the base preparation.
        _viewModel.ClearTags();
    }

    public int IndexOf(string id)
    {
        // Index in the accumulated results, or -1 when the Id is absent.
        return _searchResult.FindIndex(m => m.Id == id);
    }

    public void OnReviewMessage(ReviewMessage message)
    {
        MapSearchModel data = SearchResult?.FirstOrDefault(g => g.Id == message.EntityId);
        IReviewEnabledEntity entity = data as IReviewEnabledEntity;

        if (data == null)
        {
            return;
        }

        // The row is looked up in Items by Id and must be a VisibilityFAListDataItem. The summary
        // is updated before the row is rebuilt in place.
        VisibilityFAListDataItem item = _viewModel?.Items?.FirstOrDefault(i => (i as FAListDataItem)?.Id == message.EntityId) as VisibilityFAListDataItem;

        if (item != null)
        {
            _reviewSummaryUpdater.Update(entity, message);
            _listItemBuilder.BuildDataItem(item, data, _iconsHelper.GetListingImageName, ConvertDistance, _viewModel.ShowDetailsCommand);
        }
    }
}
