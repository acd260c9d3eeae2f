/*
 * Drives a location search screen and returns the chosen place to the screen that opened it. The
 * shared list component reports picks through events, and each pick closes this view model with a
 * Result. One branch uses the device's current position. While open, the view model keeps the
 * latest device position and the region passed to Prepare. ModifySearchArgs adds both to each
 * search's arguments.
 */
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using AttributedText = RenvaRex.Core.Models.Text.AttributedText;
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.ViewModels.Searches.Data;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Models.Maps;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Searches;

public class LocationSearchViewModel : BaseViewModel, ILocationSearchViewModelLink
    , IMvxViewModel<LocationSearchViewModel.Parameters, LocationSearchViewModel.Result>
{
    private readonly IDetailsNavigationService _detailsNavigationService;
    private readonly ILocationConverter _locationConverter;
    private readonly ILocationAuthorizationService _locationAuthorizationService;
    private readonly ILocationService _locationService;
    private readonly ILoadingService _loadingService;
    /// <summary>
    /// Set from Prepare and copied into search arguments by ModifySearchArgs.
    /// </summary>
    private MapRegion _mapRegion;
    /// <summary>
    /// Overwritten each time the location callback fires; stays null until the first fix arrives.
    /// </summary>
    private Coordinate _location;

    public ILocationSearchListViewModelComponent SearchViewModelComponent { get; }
    public FAMvxAsyncCommand<string> SearchCommand { get; }
    public FAMvxAsyncCommand<string> ForceSearchCommand { get; }
    public TaskCompletionSource<object> CloseCompletionSource { get; set; }

    public LocationSearchViewModel(
        ICoreServices coreServices,
        ILocationSearchListViewModelComponent locationSearchListViewModelComponent,
        IDetailsNavigationService detailsNavigationService,
        ILocationConverter locationConverter,
        ILocationAuthorizationService locationAuthorizationService,
        ILocationService locationService,
        ILoadingService loadingService
    ) : base(coreServices)
    {
        ViewName = Strings.SearchByLocation;
        _detailsNavigationService = detailsNavigationService;
        _locationConverter = locationConverter;
        _locationAuthorizationService = locationAuthorizationService;
        _locationService = locationService;
        _loadingService = loadingService;
        // Location updates are tied to AliveToken, so they keep feeding OnLocationForSearchFound
        // for the view model's lifetime.
        _locationService.GetImprovingLocation(LocationRequest.MapsAny, AliveToken, OnLocationForSearchFound);
        SearchViewModelComponent = locationSearchListViewModelComponent;
        // The component keeps this instance as its link, so Initialize runs before any event or
        // command can reach it.
        SearchViewModelComponent.Initialize(this);
        SearchViewModelComponent.OnItemSelected += SearchViewModelComponent_OnItemSelected;
        SearchViewModelComponent.OnCurrentLocationSelected += SearchViewModelComponent_OnCurrentLocationSelected;
        SearchCommand = new FAMvxAsyncCommand<string>(SearchAsync);
        ForceSearchCommand = new FAMvxAsyncCommand<string>(ForceSearchAsync);
    }

    public void Prepare(Parameters parameter)
    {
        // A null parameter leaves the region null and turns screen tracking off, because the name
        // is then empty.
        _mapRegion = parameter?.MapRegion;
        ViewNameForScreenTracking = parameter?.ViewNameForScreenTracking;
        ShouldTrackScreenView = !String.IsNullOrEmpty(parameter?.ViewNameForScreenTracking);
    }

    private void OnLocationForSearchFound(LocationResponse response)
    {
        _location = response.Coordinates;
    }

    private async Task SearchViewModelComponent_OnCurrentLocationSelected(object sender, EventArgs e)
    {
        // The result of the authorization request is not checked; a refusal shows up later as a
        // failed location response.
        await _locationAuthorizationService.AuthorizeIfNeededAsync(RequestAuthorization.Everytime);
        var coordinate = await GetCoordinate();

        // Without a coordinate the view stays open and nothing is returned.
        if (coordinate == null)
            return;

        // The formatted coordinate string serves as both the entity Id and its coordinate text, in
        // the user's chosen unit.
        var locationName = _locationConverter.GetString(Preferences.UserPreferences.CoordinateUnit.Id, coordinate);
        var currentLocation = new Models.Locations.Location()
        {
            Id = locationName,
            Name = Strings.CurrentLocation,
            Latitude = coordinate.Latitude,
            Longitude = coordinate.Longitude,
            LocationInfo = new Models.Common.LocationInfo()
            {
                Coordinates = coordinate
            },
            CoordiantesAsString = locationName,
            IsCurrentLocation = true,
            LocationType = (int)EntityType.LocationMyLocation
        };
        await NavigationService.Close(this, new Result(currentLocation));
    }

    private async Task<Coordinate> GetCoordinate()
    {
        try
        {
            // Wrapped in try/finally so the loading indicator is hidden on success, failure or
            // exception.
            _loadingService.ShowLoading();

            var locationResponse = await _locationService.GetLocationAsync(LocationRequest.OnlyGPS);

            // Failed responses become null, which the caller treats as "stay on screen".
            if (locationResponse.IsFailed)
                return null;

            return locationResponse.Coordinates;
        }
        finally
        {
            _loadingService.HideLoading();
        }
    }

    private async Task SearchViewModelComponent_OnItemSelected(object sender, LocationItemEventArgs args)
    {
        var entity = args.LocationEntity;
        // A selection with no entity is ignored instead of closing with an empty result.
        if (entity == null)
            return;

        await NavigationService.Close(this, new Result(entity));
    }

    public override async Task SearchAsync(string searchText)
    {
        // Passes false for the final flag; ForceSearchAsync passes true, and that flag is the only
        // difference between the two commands.
        await SearchViewModelComponent.QuerySearchAsync(searchText, OnSearchPerformed, false);
    }

    private async Task ForceSearchAsync(string searchText)
    {
        await SearchViewModelComponent.QuerySearchAsync(searchText, OnSearchPerformed, true);
    }

    /// <summary>
    /// No work is needed after a search, so this returns an already completed task.
    /// </summary>
    private Task OnSearchPerformed(CancellationToken cancellationToken, string searchTerm)
    {
        return Task.FromResult(0);
    }

    /// <summary>
    /// The close result carries the picked entity, which may be a search hit or the built
    /// current-location entry.
    /// </summary>
    public class Result
    {
        public IReadonlyEntity LocationEntity { get; }

        public Result(IReadonlyEntity locationEntity)
        {
            LocationEntity = locationEntity;
        }
    }

    public class Parameters
    {
        public MapRegion MapRegion { get; set; }
        public string ViewNameForScreenTracking { get; set; }
    }

    /// <summary>
    /// A null entity is ignored; otherwise details are opened with a null second argument.
    /// </summary>
    public async Task ShowDetails(IReadonlyEntity entity)
    {
        if (entity == null)
            return;
        await _detailsNavigationService.ShowDetailsAsync(entity, null);
    }

    /// <summary>
    /// MyLocation can be null if no location fix has arrived yet.
    /// </summary>
    public void ModifySearchArgs(MapSearchArgs args)
    {
        args.MyLocation = _location;
        args.MapRegion = _mapRegion;
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        // Only a finishing view cancels a still pending close task, so anyone awaiting it is
        // released; TrySetCanceled does not throw if the task has already completed.
        if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
            CloseCompletionSource?.TrySetCanceled();
        base.ViewDestroy(viewFinishing);
    }
}
