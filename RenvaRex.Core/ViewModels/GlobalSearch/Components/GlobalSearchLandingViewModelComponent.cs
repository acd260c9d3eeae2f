/*
 * Drives the search landing screen on top of the list component. Items, LoadDataAsync and the term
 * and show-details events pass straight through to that component. OnItemSelected is this class's
 * own event: it re-raises selections from the list and also selections from three commands. Those
 * commands let the user pick a waypoint, pick a favorite, or use the current GPS location. Each
 * turns the pick into an entity and raises OnItemSelected on a background task.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Favorites;
using RenvaRex.Core.ViewModels.GlobalSearch.Data;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using RenvaRex.Core.ViewModels.Waypoints;
using RenvaRex.Core.ViewModels.Waypoints.Components;
using MvvmCross.Commands;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Components;

public class GlobalSearchLandingViewModelComponent : IGlobalSearchLandingViewModelComponent
{
    private readonly ICoreServices _coreServices;
    private readonly ILocationConverter _locationConverter;
    private readonly ILocationAuthorizationService _locationAuthorizationService;
    private readonly ILocationService _locationService;
    private readonly ILoadingService _loadingService;
    private readonly IGlobalSearchLandingListViewModelComponent _globalSearchLandingListViewModel;

    public IMvxAsyncCommand CurrentLocationCommand { get; }
    public IMvxAsyncCommand ShowFavoritesCommand { get; }
    public IMvxAsyncCommand ShowMyWaypointsCommand { get; }

    /// <summary>
    /// Kept separate because the commands below raise it too; list selections reach it through the
    /// handler subscribed in the constructor.
    /// </summary>
    public event AsyncEventHandler<GlobalSearchItemSelectedEventArgs> OnItemSelected;
    /// <summary>
    /// Handlers attach directly to the list component, so the sender they receive is that
    /// component, not this one.
    /// </summary>
    public event AsyncEventHandler<GlobalSearchItemSelectedEventArgs> OnShowDetailsSelected
    {
        add => _globalSearchLandingListViewModel.OnShowDetailsSelected += value;
        remove => _globalSearchLandingListViewModel.OnShowDetailsSelected -= value;
    }

    public event AsyncEventHandler<GlobalSearchTermSelectedEventArgs> OnTermSelected
    {
        add => _globalSearchLandingListViewModel.OnTermSelected += value;
        remove => _globalSearchLandingListViewModel.OnTermSelected -= value;
    }

    public FAObservableCollection<IListItem> Items => _globalSearchLandingListViewModel.Items;
    
    public GlobalSearchLandingViewModelComponent(
        ICoreServices coreServices,
        ILocationConverter locationConverter,
        ILocationAuthorizationService locationAuthorizationService,
        ILocationService locationService,
        ILoadingService loadingService,
        IGlobalSearchLandingListViewModelComponent globalSearchLandingListViewModel)
    {
        _coreServices = coreServices;
        _locationConverter = locationConverter;
        _locationAuthorizationService = locationAuthorizationService;
        _locationService = locationService;
        _loadingService = loadingService;
        _globalSearchLandingListViewModel = globalSearchLandingListViewModel;
        
        // Subscribed once here; list selections are relayed with their original sender.
        _globalSearchLandingListViewModel.OnItemSelected += GlobalSearchLandingListViewModelOnOnItemSelected;

        CurrentLocationCommand = new FAMvxAsyncCommand(CurrentLocationClickedAsync);
        ShowFavoritesCommand = new FAMvxAsyncCommand(ShowFavoritesAsync);
        ShowMyWaypointsCommand = new FAMvxAsyncCommand(MyWaypointsClickedAsync);
    }
    
    public async Task LoadDataAsync(CancellationToken cancellationToken)
    {
        await _globalSearchLandingListViewModel.LoadDataAsync(cancellationToken);
    }
    
    private async Task MyWaypointsClickedAsync()
    {
        // Opens the waypoint list in picker mode, scoped to the current user's waypoints and with
        // an empty filter.
        var parameters = new WaypointsListViewModel.Parameters
        {
            CatchStatsStrategyBundle = new ViewModels.CatchStats.Strategies.CatchStatsEntityStrategyBundle
            {
                DataEntityType = Enums.EntityType.Waypoint,
                ParentEntityType = Enums.EntityType.User,
                EntityId = _coreServices.Preferences.UserId,
                EntityName = _coreServices.Preferences.FirstName,
            },
            EntityType = Enums.EntityType.Waypoint,
            Mode = WaypointsListMode.Picker,
            HighlightsAndFilters = new Models.CatchStats.CatchStatsFilterHighlight
            {
                Filters = new Models.CatchStats.CatchStatsFilter()
            }
        };

        var result = await _coreServices.NavigationService.Navigate<WaypointsListViewModel, 
            WaypointsListViewModel.Parameters, 
            WaypointsListViewModel.Result>(parameters);

        // A cancelled navigation or a pick without a waypoint raises nothing.
        if (result?.Waypoint is null)
            return;

        TriggerItemSelectedDelayed(result.Waypoint);
    }
    
    private async Task ShowFavoritesAsync()
    {
        var parameters = new FavoritesViewModel.Parameters(Utilities.ListMode.SinglePick, true);
        var result = await _coreServices.NavigationService.Navigate<FavoritesViewModel, FavoritesViewModel.Parameters,
            FavoritesViewModel.Result>(parameters);

        if (result?.FavoriteModels is null)
            return;

        // Only the first favorite is used; an empty list passes null as the selected item.
        TriggerItemSelectedDelayed(result.FavoriteModels?.FirstOrDefault());
    }
    
    private async Task CurrentLocationClickedAsync()
    {
        // The authorization result is not inspected; GetCoordinate returning null is what stops
        // the flow when no position is obtained.
        await _locationAuthorizationService.AuthorizeIfNeededAsync(RequestAuthorization.Everytime);
        var coordinate = await GetCoordinate();
        if (coordinate is null)
            return;

        // The coordinate is formatted in the user's preferred unit. The same string serves as both
        // Id and CoordiantesAsString, so the entity is identified by its position text.
        var displayString = _locationConverter.GetString(_coreServices.Preferences.UserPreferences.CoordinateUnit.Id,
            coordinate);

        var model = new Location
        {
            Id = displayString,
            Name = Strings.CurrentLocation,
            Latitude = coordinate.Latitude,
            Longitude = coordinate.Longitude,
            LocationInfo = new LocationInfo { Coordinates = coordinate },
            CoordiantesAsString = displayString,
            IsCurrentLocation = true,
            LocationType = 1010
        };
        
        TriggerItemSelectedDelayed(model);
    }
    
    /// <summary>
    /// The task from Task.Run is discarded, so the command completes before the handlers run, and
    /// exceptions from those handlers are not surfaced to the command.
    /// </summary>
    private void TriggerItemSelectedDelayed(IReadonlyEntity item)
    {
        //slight delay to give this current modal time to dismiss
        Task.Run(() => TriggerItemSelected(item));
    }
    
    /// <summary>
    /// Re-raises list selections, passing the sender and args through unchanged.
    /// </summary>
    private async Task GlobalSearchLandingListViewModelOnOnItemSelected(object sender, GlobalSearchItemSelectedEventArgs e)
    {
        if (OnItemSelected is null)
            return;

        await OnItemSelected.Invoke(sender, e);
    }

    /// <summary>
    /// With no subscriber, the selection is dropped.
    /// </summary>
    private async Task TriggerItemSelected(IReadonlyEntity item)
    {
        if (OnItemSelected is null)
            return;

        await OnItemSelected.Invoke(this, new GlobalSearchItemSelectedEventArgs(item));
    }
    
    /// <summary>
    /// The loading overlay covers the GPS request and is hidden in finally, even when the request
    /// throws. A failed response yields null.
    /// </summary>
    private async Task<Coordinate> GetCoordinate()
    {
        try
        {
            _loadingService.ShowLoading();
            // GPS only, with no cancellation token, so the overlay stays up until the location
            // service answers.
            var currentLocationResponse = await _locationService.GetLocationAsync(LocationRequest.OnlyGPS);
            if (currentLocationResponse.IsFailed)
                return null;

            return currentLocationResponse.Coordinates;
        }
        finally
        {
            _loadingService.HideLoading();
        }
    }
}
