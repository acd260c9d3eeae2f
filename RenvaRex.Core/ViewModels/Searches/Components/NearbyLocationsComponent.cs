/*
 * Builds the "nearby" section of a location search list: it gets the device or selected-region
 * coordinates, asks the locations API for nearby sites, and appends header, data or message items
 * to the view model's Items. Initialize must run first because every other member reads the bound
 * view model. BuildNearbyAsync is the entry point. Offline it shows a no-network message.
 * Otherwise it adds a temporary header and, when a load is needed, a placeholder, and both are
 * matched by a predicate when the final items are added. Fetched locations and their coordinates
 * are cached across calls, and OnReviewMessage rebuilds one listed row after a review changes.
 */
using RenvaRex.Core.Converters;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Maps.Utils;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Converters.UnitConversion;

namespace RenvaRex.Core.ViewModels.Searches.Components;

public class NearbyLocationsComponent : INearbyLocationsComponent
{
    private readonly IListItemBuilder _listItemBuilder;
    private readonly IMapIconsHelper _iconsHelper;
    private readonly IPreferences _preferences;
    private readonly ILocationService _locationGeoService;
    private readonly ILocationsService _locationsApiService;
    private readonly IDistanceConverter _distanceConverter;
    private readonly INetworking _networking;
    private readonly IReviewSummaryUpdater _reviewSummaryUpdater;

    /// <summary>
    /// Cache of the last fetched locations. Null means never loaded, which forces a load in
    /// BuildNearbyAsync; an empty list means the fetch found nothing.
    /// </summary>
    private IReadOnlyList<Location> _nearbyItems = null;
    private LocationSearchListViewModelComponent _viewModel;
    /// <summary>
    /// Coordinates of the last fetch, compared by reference in LoadData to skip a repeated network
    /// call.
    /// </summary>
    private Coordinate _coordinates = null;
    /// <summary>
    /// Kept so BuildItemsAsync can match this exact header instance by reference.
    /// </summary>
    private FAListHeaderItem _nearbyTemporaryTitleItem;
    /// <summary>
    /// LoadData switches this to the region wording when the location response is a region, and
    /// every later header uses it.
    /// </summary>
    private string _title = Strings.NearbyMe;

    public NearbyLocationsComponent(IMapIconsHelper iconsHelper,
                                    IListItemBuilder listItemBuilder,
                                    IPreferences preferences,
                                    ILocationService locationService,
                                    ILocationsService locationsService,
                                    IUnitConversionFactory unitConversionFactory,
                                    INetworking networking,
                                    IReviewSummaryUpdater reviewSummaryUpdater)
    {
        _listItemBuilder = listItemBuilder;
        _iconsHelper = iconsHelper;
        _preferences = preferences;
        _locationGeoService = locationService;
        _locationsApiService = locationsService;
        _networking = networking;
        _reviewSummaryUpdater = reviewSummaryUpdater;

        _distanceConverter = unitConversionFactory.CreateDistanceConverter();
    }

    public void Initialize(LocationSearchListViewModelComponent viewModel)
    {
        // Every other member dereferences _viewModel, so this must be called before building or
        // handling messages.
        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
    }

    public async Task BuildNearbyAsync(CancellationToken token, bool willShow = false)
    {
        // Offline, a header and a no-network message are added and the cached data is left
        // untouched.
        if (!_networking.IsInternetConnected)
        {
            List<IFAItem> items =
                    new List<IFAItem>()
                    {
                        new FAListHeaderItem() { Title = _title },
                        new FAListMessageItem() { Title = Strings.Common_NoNetwork, Image = EntityType.BodyOfWater.GetNoEntitiesPlaceholder() }
                    };

            await _viewModel.Items.AddRangeAsync(items, token);

            return;
        }

        _nearbyTemporaryTitleItem = new FAListHeaderItem() { Title = _title };

        await _viewModel.Items.AddAsync(_nearbyTemporaryTitleItem, token);

        // willShow forces a fresh load even when cached items exist. A null cache has nothing to
        // show yet. Otherwise the cached list is rebuilt directly, without a placeholder.
        if (willShow || _nearbyItems is null)
        {
            await _viewModel.Items.AddAsync(new FAListPlaceholderItem(), token);

            await LoadDataAndBuildNearbyAsync(token);
        }
        else
        {
            await BuildItemsAsync(token);
        }
    }

    private async Task LoadDataAndBuildNearbyAsync(CancellationToken cancellationToken)
    {
        // HideNearby is checked again after the await, together with cancellation. In either case
        // no final items are added and the header and placeholder stay as they are.
        if (_viewModel.HideNearby)
        {
            return;
        }

        await LoadData(cancellationToken);

        if (cancellationToken.IsCancellationRequested || _viewModel.HideNearby)
        {
            return;
        }

        await BuildItemsAsync(cancellationToken);
    }

    private async Task BuildItemsAsync(CancellationToken cancellationToken)
    {
        var list = new List<IFAItem>();

        list.Add(new FAListHeaderItem() { Title = _title });

        // A null or empty cache, for example when no coordinates were available on the first load,
        // yields the "could not find" message instead of data rows.
        if (_nearbyItems?.Count > 0)
        {
            list.AddRange(_nearbyItems.Select(entity =>
                        _listItemBuilder.BuildDataItem(entity, _iconsHelper.GetListingImageName, ConvertDistance, _viewModel.ShowDetailsCommand, 12345)));
        }
        else
        {
            list.Add(new FAListMessageItem() { Title = Strings.WeCouldNotFindAnyNearbyLocationsToShow });
        }

        // The predicate matches any placeholder and only this component's temporary header
        // instance, so a header added in the offline branch is not matched.
        await _viewModel.Items.AddRangeAsync(list, cancellationToken, i => i is FAListPlaceholderItem || i == _nearbyTemporaryTitleItem);
    }

    private async Task LoadData(CancellationToken cancellationToken)
    {
        LocationResponse locationResponse = await _locationGeoService.GetLocationAsync(LocationRequest.Any, cancellationToken);
        Coordinate coords = locationResponse?.Coordinates;

        // Without coordinates the cache and title keep their previous values.
        if (coords == null)
        {
            return;
        }

        // Reference equality means a new Coordinate object with the same values still triggers a
        // fetch.
        if (ReferenceEquals(_coordinates, coords) && _nearbyItems != null)
        {
            return;
        }

        _coordinates = coords;
        _title = locationResponse.Type is ResponseType.Region ? Strings.NearbyYourSelectedRegion : Strings.NearbyMe;
        (IReadOnlyList<Location> items, _) = await _locationsApiService.GetLocations(coords.Latitude, coords.Longitude, [SiteTypes.BodyOfWater, SiteTypes.Buoy, SiteTypes.Gauge], 80467, 20, string.Empty, cancellationToken);

        _nearbyItems = items;
    }

    private string ConvertDistance(double value)
    {
        // Formats the distance using the unit id from the user's current preferences, read at each
        // call.
        return _distanceConverter.GetString(_preferences.UserPreferences.DistanceUnit.Id, value, 1);
    }

    public IReadonlyEntity GetResult(string id)
    {
        // Linear search of the cache. It returns null when nothing is loaded or no Id matches.
        return _nearbyItems?.FirstOrDefault(c => c.Id == id);
    }

    public void OnReviewMessage(ReviewMessage message)
    {
        // An entity that isn't IReviewEnabledEntity still passes the null check, because only data
        // is tested.
        IReadonlyEntity data = GetResult(message.EntityId);
        IReviewEnabledEntity entity = data as IReviewEnabledEntity;

        if (data == null)
        {
            return;
        }

        // The row must be a VisibilityFAListDataItem with the same Id. Otherwise nothing changes.
        VisibilityFAListDataItem item = _viewModel?.Items?.FirstOrDefault(i => (i as FAListDataItem)?.Id == message.EntityId) as VisibilityFAListDataItem;

        if (item != null)
        {
            // The review summary is updated before the row is rebuilt in place, so the rebuilt row
            // shows the new summary.
            _reviewSummaryUpdater.Update(entity, message);
            _listItemBuilder.BuildDataItem(item, data, _iconsHelper.GetListingImageName, ConvertDistance, _viewModel.ShowDetailsCommand);
        }
    }
}
