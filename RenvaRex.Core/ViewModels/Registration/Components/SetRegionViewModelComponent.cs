/*
 * Backs the registration step where the user picks a fishing region: a map center (Coordinate)
 * plus a radius in meters (Distance), which the view drives through the camera and a percentage
 * slider. FindLocation runs on Initialize, and again after foregrounding or an authorization
 * change. It tries the device location first and falls back to a server lookup through
 * HandleGpsResponseAsync. A region already saved in preferences overrides the result. Each lookup
 * shares one CancellationTokenSource, so a newer lookup, or a coordinate change after the first
 * lookup ends, cancels any lookup still in flight. Map moves requested while the view is hidden
 * are deferred until ViewAppeared.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.NativeCores;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Registration.Components;

public class SetRegionViewModelComponent : BaseViewModelComponent, ISetRegionViewModelComponent
{
    #region Variables Private

    private readonly IDistanceConverter _distanceConverter;
    private readonly IGeographicService _geographicService;
    private readonly IUnitConversionFactory _unitConversionFactory;
    private readonly ILocationAuthorizationService _localizationAuthorizationService;
    private readonly INativeLocationAuthorizationService _nativeAuthorizationService;
    private readonly ILocationService _coordinateService;
    private readonly ILocationApiService _locationApiService;
    private Coordinate _coordinate;
    private LocationStatus _gpsStatus;
    /// <summary>
    /// Radius values are in meters, as RadiusProgress converts between them and a 0 to 100 slider
    /// position.
    /// </summary>
    private float _distance = 402336;
    private float _maxDistance = 804672;
    private float _minDistance = 16093.4f;
    private bool _needToRaiseMapInteration;
    private bool _isMyLocationAvailable;
    private bool _isBeingDisplayed;
    private bool _permissionOptionDisplayed;
    private bool _hasCalledFindLocation;
    /// <summary>
    /// Shared by FindLocation and MyCurrentLocationAsync; each replaces it after cancelling the
    /// previous one, so only the latest lookup's token is live.
    /// </summary>
    private CancellationTokenSource _getCoordsCts;
    public static readonly Coordinate USA_CENTER = new()
        { Latitude = 39.8333300084468, Longitude = -98.5833300277591 };

    #endregion

    #region Properties Public

    public Coordinate Coordinate
    {
        get => _coordinate;
        // The cancel only happens once a first FindLocation has finished, so a pick made after
        // that point stops a pending lookup from later overwriting it.
        set
        {
            NativeTrace($"Coordinates set to {value}");
            SetProperty(ref _coordinate, value);
            if (_hasCalledFindLocation)
            {
                _getCoordsCts?.Cancel();
            }

            if (GPSStatus?.IsRunning == true)
            {
                GPSStatus = LocationStatus.Stopped;
            }
        }
    }

    public FACamera Camera
    {
        // The camera is derived on every read from the current center and radius.
        get => FACamera.FromRadius(Coordinate, Distance);
        // Only the center is taken from the camera; its radius is ignored, and a null camera
        // leaves Coordinate null, making CanProceed false.
        set => Coordinate = value?.Center;
    }

    public LocationStatus GPSStatus
    {
        get => _gpsStatus;
        set => SetProperty(ref _gpsStatus, value);
    }

    public float Distance
    {
        get => _distance;
        set
        {
            // The derived properties are raised by hand because they are computed from Distance
            // and have no setters of their own.
            SetProperty(ref _distance, value);
            RaisePropertyChanged(() => DistanceString);
            RaisePropertyChanged(() => CanProceed);
            RaisePropertyChanged(() => RadiusProgress);
        }
    }

    public float RadiusBarStepByInMeters
    {
        get
        {
            // One slider step is 5 of the user's distance unit, converted to meters, with
            // kilometers used for any unit other than miles and nautical miles.
            int step = 5;
            return _coreServices.Preferences.UserPreferences.DistanceUnit.Id switch
            {
                DistanceUnit.Miles => (float)_distanceConverter.MilesToMeters(step),
                DistanceUnit.NauticalMiles => (float)_distanceConverter.NauticalMilesToMeters(step),
                _ => (float)_distanceConverter.KilometersToMeters(step),
            };
        }
    }

    public string DistanceString => _distanceConverter.GetString(
        _coreServices.Preferences.UserPreferences.DistanceUnit.Id, Convert.ToSingle(Distance),
        decimalPlaces: 1);

    public float MaxDistance
    {
        get => _maxDistance;
        set => SetProperty(ref _maxDistance, value);
    }

    public float MinDistance
    {
        get => _minDistance;
        set => SetProperty(ref _minDistance, value);
    }

    public bool IsMyLocationAvailable
    {
        get => _isMyLocationAvailable;
        set => SetProperty(ref _isMyLocationAvailable, value);
    }

    public int RadiusProgress
    {
        // Maps Distance linearly onto 0 to 100 and truncates. With the defaults, (402336 -
        // 16093.4) / 788578.6 * 100 = 48.98, which gives 48.
        get => (int)((Distance - MinDistance) / (MaxDistance - MinDistance) * 100);
        set
        {
            // The inverse mapping: 50 gives 16093.4 + 0.5 * 788578.6 = 410382.7 meters.
            float radiusInMeters = MinDistance + (value / 100f * (MaxDistance - MinDistance));

            Distance = radiusInMeters;
        }
    }

    public int MaxRadiusProgress => 100;

    public bool CanProceed => Coordinate != null && Distance > 0;

    public ITMvxInteraction<FACamera> MoveMapInteraction { get; }
    public IMvxCommand MyCurrentLocationCommand { get; }

    public IMvxCommand<int> RadiusChangedCommand { get; }
    #endregion

    #region Constructors

    public SetRegionViewModelComponent(ICoreServices coreServices, IMvxHelper mvxHelper,
        INativeLocationAuthorizationService nativeAuthorizationService,
        ILocationAuthorizationService localizationAuthorizationService, ILocationService coordinateService,
        IUnitConversionFactory unitConversionFactory, IGeographicService geographicService,
        ILocationApiService locationApiService) : base(coreServices)
    {
        _localizationAuthorizationService = localizationAuthorizationService;
        _coordinateService = coordinateService;
        _unitConversionFactory = unitConversionFactory;
        _nativeAuthorizationService = nativeAuthorizationService;
        _geographicService = geographicService;
        _locationApiService = locationApiService;
        _distanceConverter = _unitConversionFactory.CreateDistanceConverter();
        MyCurrentLocationCommand = new FAMvxAsyncCommand(MyCurrentLocationAsync);
        MoveMapInteraction = mvxHelper.CreateInteraction<FACamera>();
        // Fields are set directly so the setters' cancellation and status side effects don't run
        // during construction; CanProceed is already true because Distance starts above zero.
        _coordinate = USA_CENTER;
        _gpsStatus = LocationStatus.Stopped;
    }

    #endregion

    #region Public

    public async Task Initialize()
    {
        await FindLocation();
    }

    public void ViewAppearing()
    {
        // ViewWillClose detaches this handler again, so the two calls must stay paired.
        _nativeAuthorizationService.StatusChanged += UpdateLocationStatusAsync;
    }

    public void ViewAppeared()
    {
        ExecuteProtected(async () =>
        {
            // Flushes a map move that UpdateMap recorded while the view was hidden.
            if (_needToRaiseMapInteration)
            {
                _needToRaiseMapInteration = false;
                MoveMapInteraction.Raise(Camera);
            }

            // The flag is set before the prompt is awaited, so map updates arriving during the
            // prompt are raised immediately.
            _isBeingDisplayed = true;
            // The prompt is skipped when location is already enabled and granted. It appears again
            // on later appearances until the user picks current location, because only that choice
            // sets _permissionOptionDisplayed.
            bool wantsToUseCurrentLocation = !_permissionOptionDisplayed && !_nativeAuthorizationService.IsEnabledAndGranted;
            if (wantsToUseCurrentLocation)
            {
                wantsToUseCurrentLocation =
                    await _coreServices.UserInteraction.ShowConfirmCancelAsync(
                        "We'll determine your fishing region to personalize your experience",
                        "Use My Current Location", "Set Region Manually", "avatar_current_location",
                        "Set Your Fishing Region");
            }
        
            if (wantsToUseCurrentLocation)
            {
                _permissionOptionDisplayed = true;
                // Not awaited, so the protected action ends while the delayed native permission
                // flow keeps running.
                EnableLocationServicesUsingNativeAsync().FireAndForget();
            }
        });
    }
    
    public void ViewDisappearing()
    {
        _isBeingDisplayed = false;
    }

    public void ViewWillClose()
    {
        _nativeAuthorizationService.StatusChanged -= UpdateLocationStatusAsync;
    }

    public async Task MarketingTracking()
    {
        try
        {
            // The event is tracked only while no region is saved yet, so it fires only before a
            // region has been saved.
            if (!_coreServices.Preferences.IsRegionSet)
            {
                _coreServices.MarketingTracker.TrackEvent("reg_fishing_region_set");
            }

            // Any failure here, including a null Coordinate, is logged and swallowed, so tracking
            // never breaks the caller.
            var location = await _geographicService.GetLocality(Coordinate.Latitude, Coordinate.Longitude, false, CancellationToken.None);
            if (location != null)
            {
                _coreServices.MarketingTracker.SetUserInfo(
                    ("fishing_region_area", location.Area?.Name),
                    ("fishing_region_state", location.State?.Name),
                    ("fishing_region_country", location.Country?.Name));
            }
        }
        catch (Exception e)
        {
            _coreServices.Log.Exception(e);
        }
    }

    public void OnAppWillEnterForeground()
    {
        // _hasCalledFindLocation is set in a finally, so this retries only if no lookup has
        // finished yet.
        if (!_hasCalledFindLocation)
        {
            FindLocation().FireAndForget();
        }
    }

    #endregion

    #region Private

    private async Task FindLocation()
    {
        try
        {
            NativeTrace("Finding location...");
            GPSStatus = LocationStatus.Running;
            // A lookup still in progress is cancelled and a fresh token is captured locally. Later
            // checks therefore see only this run's cancellation.
            _getCoordsCts?.Cancel();
            _getCoordsCts = new CancellationTokenSource();
            var localToken = _getCoordsCts.Token;
            Coordinate coords;
            try
            {
                var locationResponse = await _coordinateService.GetLocationAsync(LocationRequest.Any, localToken);
                // Cancellation is checked after each await, because the Coordinate setter or a
                // newer lookup may cancel while the await is pending.
                if (localToken.IsCancellationRequested)
                {
                    NativeTrace("Cancelation requested, returning");
                    GPSStatus = LocationStatus.Stopped;
                    return;
                }

                coords = await HandleGpsResponseAsync(locationResponse, localToken);
            }
            catch (Exception)
            {
                if (localToken.IsCancellationRequested)
                {
                    NativeTrace("Cancelation requested, returning");
                    GPSStatus = LocationStatus.Stopped;
                    return;
                }

                // A thrown GPS error is treated like a missing response, which routes to the
                // server fallback.
                coords = await HandleGpsResponseAsync(null, localToken);
            }

            if (localToken.IsCancellationRequested)
            {
                NativeTrace("Cancelation requested, returning");
                GPSStatus = LocationStatus.Stopped;
                return;
            }

            NativeTrace($"Coordinates obtained are {coords}");
            // Recorded before the saved-region check, so the current-location option reflects GPS
            // availability even when a saved region wins.
            IsMyLocationAvailable = coords != null;
            if (_coreServices.Preferences.IsRegionSet)
            {
                // A saved region takes precedence over fresh coordinates. For example, a saved
                // radius of 80000 replaces Distance even when GPS succeeded.
                FishingRegionModel region = _coreServices.Preferences.FishingRegion;
                if (region != null)
                {
                    NativeTrace("Already has a region");
                    Coordinate = new Coordinate
                    {
                        Latitude = region.Latitude,
                        Longitude = region.Longitude,
                    };
                    Distance = region.Radius;
                    UpdateMap();
                    return;
                }
            }

            // With no saved region and no coordinates, the map keeps its previous center.
            if (IsMyLocationAvailable)
            {
                NativeTrace("No region set yet and my location is available");
                Coordinate = coords;
                UpdateMap();
            }
        }
        finally
        {
            // Set even on early return or exception; from then on, Coordinate changes cancel
            // lookups.
            _hasCalledFindLocation = true;
        }
    }

    private async Task UpdateLocationStatusAsync()
    {
        try
        {
            // Reacts only to transitions into an enabled and granted state. Exceptions are logged,
            // because this runs as an event handler with no caller to observe them.
            if (_nativeAuthorizationService.IsEnabledAndGranted)
            {
                await FindLocation();
            }
        }
        catch (Exception e)
        {
            _coreServices.Log.Exception(e);
        }
    }

    /// <summary>
    /// Like FindLocation, but it ignores any saved region and never sets _hasCalledFindLocation. A
    /// null result keeps the existing Coordinate.
    /// </summary>
    private Task MyCurrentLocationAsync()
    {
        return ExecuteProtected(async () =>
        {
            NativeTrace("Getting MyCurrent location");
            GPSStatus = LocationStatus.Running;
            _getCoordsCts?.Cancel();
            _getCoordsCts = new CancellationTokenSource();
            var localToken = _getCoordsCts.Token;
            Coordinate coords;
            try
            {
                var locationResponse = await _coordinateService.GetLocationAsync(LocationRequest.Any, localToken);
                if (localToken.IsCancellationRequested)
                {
                    GPSStatus = LocationStatus.Stopped;
                    NativeTrace("Getting MyCurrent location cancelled");
                    return;
                }
                coords = await HandleGpsResponseAsync(locationResponse,localToken);
            }
            catch (Exception)
            {
                if (localToken.IsCancellationRequested)
                {
                    GPSStatus = LocationStatus.Stopped;
                    NativeTrace("Getting MyCurrent location cancelled");
                    return;
                }
                coords = await HandleGpsResponseAsync(null,localToken);
            }
            if (localToken.IsCancellationRequested)
            {
                GPSStatus = LocationStatus.Stopped;
                return;
            }
            if (coords != null)
            {
                Coordinate = coords;
            }
            

            if (Coordinate != null)
            {
                // Raised at once without checking _isBeingDisplayed, since this runs from a user
                // command on the visible view.
                MoveMapInteraction.Raise(Coordinate);
            }

            NativeTrace("Getting MyCurrent location finished");
        });
    }

    private async Task EnableLocationServicesUsingNativeAsync()
    {
        if (!_nativeAuthorizationService.IsEnabledAndGranted)
        {
            NativeTrace("Enabling location natively");
            // Gives the confirmation dialog time to close before the native permission request is
            // shown.
            await Task.Delay(1000);
            bool willOpenAppSettings = false;
            // The callback flags that the platform is sending the user to app settings instead of
            // granting in place.
            await _nativeAuthorizationService
                .EnableLocationServicesAsync(() => willOpenAppSettings = true);
            // When settings are being opened and access is still not granted, the search waits for
            // the StatusChanged handler to trigger it later.
            if (_nativeAuthorizationService.IsEnabledAndGranted || !willOpenAppSettings)
            {
                await FindLocation();
            }
        }
    }

    private void UpdateMap()
    {
        // While hidden, only a flag is kept, and ViewAppeared raises the camera with whatever
        // center and radius are current then.
        if (_isBeingDisplayed)
        {
            MoveMapInteraction.Raise(Camera);
        }
        else
        {
            _needToRaiseMapInteration = true;
        }
    }

    private async Task<Coordinate> HandleGpsResponseAsync(LocationResponse response, CancellationToken cancellationToken)
    {
        // A null or failed GPS response falls back to the server lookup, and the result decides
        // GPSStatus.
        if (response == null || response.IsFailed)
        {
            try
            {
                var type = response?.Type.ToString() ?? "null";
                NativeTrace("Calling whereami endpoint - "+ $"LocationLocalResponse: {type}");
                var point = await _locationApiService.GetLocationFromServerAsync(cancellationToken);
                // A successful server lookup is reported as Current, and may still return null if
                // the server gave no point.
                GPSStatus = LocationStatus.FromStatus(ResponseType.Current);
                return point?.ToCoordinate();
            }
            catch (Exception e)
            {
                _coreServices.Log.Exception(e);
                // The status reflects the original GPS failure type, or Failed when there was no
                // response at all.
                GPSStatus = response == null ? LocationStatus.FromStatus(ResponseType.Failed) : LocationStatus.FromStatus(response.Type);
            }
        }
        else
        {
            GPSStatus = LocationStatus.FromStatus(response.Type);
        }
        // Reached after a fallback failure or a good GPS response. A null response yields null,
        // and otherwise the response's own coordinates are returned.
        return response?.Coordinates;
    }

    private void NativeTrace(string message)
    {
    }

    #endregion
}
