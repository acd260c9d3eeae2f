/*
 * Shows feed posts near the user, within a radius the user can change. The location service is
 * queried before initialization and on each appearance. Its coordinates and the committed radius
 * in _range go into every feed request. GetFeed remembers the coordinates it used, so ShouldReload
 * can ask for a reload once the user has moved far enough. The radius bar edits RadiusBarDistance
 * as a draft: Cancel restores it from _range, while Done saves it to preferences and reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Converters.UnitConversion;
using MvvmCross.Commands;
using Coordinate = RenvaRex.Core.Models.Coordinate;

namespace RenvaRex.Core.ViewModels.Home.Feed
{
    public class NewLocalFeedViewModel
        : NewBaseHomeFeedViewModel
    {
        private readonly IDevicePermissionsService _devicePermissionsService;
        private readonly ILocationService _coordinateService;
        private readonly IOldLocationService _oldLocationService;
        private readonly IDistanceConverter _distanceConverter;
        private readonly IUnitConversionFactory _unitConversionFactory;

        private Coordinate _coordinates;
        /// <summary>
        /// _range is the radius sent to the feed service, and _barDistance is the draft shown on
        /// the bar. The constructor replaces both with Preferences.LocalFeedRadius.
        /// </summary>
        private float _range = 402336f;
        private float _barDistance = 402336f;
        private float _barMaxDistance = 804672f;
        /// <summary>
        /// Compared in ShouldReload with the distance between the last fetched coordinates and the
        /// current ones.
        /// </summary>
        private readonly int DISTANCE_TO_RELOAD_CACHE_IN_METERS = 50000;

        public Coordinate Coordinates
        {
            get => _coordinates;
            set => SetProperty(ref _coordinates, value);
        }


        public float RadiusBarDistance
        {
            get => _barDistance;
            set
            {
                SetProperty(ref _barDistance, value);
                // The formatted string is built from this value, so bindings to it are notified as
                // well.
                RaisePropertyChanged(() => RadiusBarDistanceString);
            }
        }

        public float RadiusBarStepByInMeters
        {
            get
            {
                // One bar step is five of the user's distance unit, converted to meters; with
                // miles, the step is MilesToMeters(5). Any unit other than miles or nautical miles
                // is treated as kilometers.
                int meters = 5;
                switch (Preferences.UserPreferences.DistanceUnit.Id)
                {
                    case DistanceUnit.Miles:
                        return (float)_distanceConverter.MilesToMeters(meters);
                    case DistanceUnit.NauticalMiles:
                        return (float)_distanceConverter.NauticalMilesToMeters(meters);
                    default: //Kilometers
                        return (float)_distanceConverter.KilometersToMeters(meters);
                }
            }
        }

        public string RadiusBarDistanceString
            => _distanceConverter.GetString(
                Preferences.UserPreferences.DistanceUnit.Id,
                Convert.ToSingle(RadiusBarDistance), 1);

        public float RadiusBarMaxDistance
        {
            get => _barMaxDistance;
            set => SetProperty(ref _barMaxDistance, value);
        }
        private float _barMinDistance = 16093.4f;
        public float RadiusBarMinDistance
        {
            get => _barMinDistance;
            set => SetProperty(ref _barMinDistance, value);
        }

        private bool _radiusBarExpanded;
        public bool RadiusBarExpanded
        {
            get => _radiusBarExpanded;
            set => SetProperty(ref _radiusBarExpanded, value);
        }

        private string _radiusBarTitle = string.Empty;
        public string RadiusBarTitle
        {
            get => _radiusBarTitle;
            set => SetProperty(ref _radiusBarTitle, value);
        }

        /// <summary>
        /// Coordinates used by the most recent feed request; null until a request is made with
        /// known coordinates.
        /// </summary>
        private Coordinate _lastCoordinates;

        public IMvxCommand RadiusBarChangeCommand { get; }
        public IMvxCommand RadiusBarCancelCommand { get; }
        public IMvxCommand RadiusBarDoneCommand { get; }

        private bool _isChangingRadiusAndReloading;
        public bool IsChangingRadiusAndReloading
        {
            get => _isChangingRadiusAndReloading;
            set => SetProperty(ref _isChangingRadiusAndReloading, value);
        }

        /// <summary>
        /// True when the location service answered with a region instead of a position, which
        /// changes the bar title's wording.
        /// </summary>
        private bool _isFallbackToSetRegion;

        public NewLocalFeedViewModel(
            ICoreFeedServices coreFeedServices,
            IUnitConversionFactory unitConversionFactory,
            ILocationService coordinateService,
            IDevicePermissionsService devicePermissionsService,
            IOldLocationService oldLocationService)
            : base(coreFeedServices)
        {
            _feedViewModelComponent.Source = NavigationSources.FEED_LOCAL;
            _devicePermissionsService = devicePermissionsService;
            _coordinateService = coordinateService;
            _oldLocationService = oldLocationService;

            _unitConversionFactory = unitConversionFactory;
            _distanceConverter = _unitConversionFactory.CreateDistanceConverter();

            // The saved radius becomes both the committed value and the bar's starting draft.
            _range = Preferences.LocalFeedRadius;
            _barDistance = _range;

            RadiusBarChangeCommand = new FAMvxCommand(RadiusBarChange);
            RadiusBarCancelCommand = new FAMvxCommand(RadiusBarCancel);
            RadiusBarDoneCommand = new FAMvxAsyncCommand(RadiusBarDone);

            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Feed - Local";

            _emptyMessageTitle = Strings.Feed_Empty_NoActivity;
            _emptyMessageBody = Strings.Feed_Empty_Local;
            _emptyMessageActionText = Strings.Feed_Empty_InviteFriends;
            _emptyMessageImage = "img_empty_location";
            _emptyMessageAction = InviteFriends;
        }

        public override async Task Initialize()
        {
            // Location is fetched before the base initialization, so Coordinates is already set
            // when that runs.
            await UpdateLocation();
            await base.Initialize();
        }

        private async Task UpdateLocation()
        {
            // Any kind of location response is accepted. The title is refreshed afterwards because
            // its wording depends on the response type.
            var response = await _coordinateService.GetLocationAsync(LocationRequest.Any, AliveToken);
            Coordinates = response.Coordinates;
            _isFallbackToSetRegion = response.Type == ResponseType.Region;
            UpdateRadiusBarTitle();
        }

        protected override async Task InternalViewAppearedAsync()
        {
            // Refreshed before the base appearance logic, so Coordinates reflects the current
            // position when that logic runs.
            await UpdateLocation();
            await base.InternalViewAppearedAsync();
        }

        protected override bool ShouldReload()
        {
            // Moving more than DISTANCE_TO_RELOAD_CACHE_IN_METERS from where the last fetch was
            // made forces a reload. If either position is unknown or the move is smaller, the base
            // rule decides.
            if (_lastCoordinates != null && Coordinates != null)
            {
                var distance = _oldLocationService.CalculateDistance(_lastCoordinates, Coordinates);
                if (distance > DISTANCE_TO_RELOAD_CACHE_IN_METERS)
                    return true;
            }

            return base.ShouldReload();
        }

        private void RadiusBarChange()
        {
            // Opening the bar switches the title to show the unit's name.
            RadiusBarExpanded = true;
            UpdateRadiusBarTitle();
        }

        private void RadiusBarCancel()
        {
            RadiusBarExpanded = false;
            // Discards the draft by restoring the committed radius.
            RadiusBarDistance = _range;
            UpdateRadiusBarTitle();
        }

        private async Task RadiusBarDone()
        {
            try
            {
                // Commits the draft: the radius used by GetFeed and the saved preference both take
                // the bar's value before the reload starts.
                RadiusBarExpanded = false;
                IsChangingRadiusAndReloading = true;
                _range = RadiusBarDistance;
                Preferences.LocalFeedRadius = _range;
                UpdateRadiusBarTitle();
                Messenger.Publish(new FullScreenChangeMessage(this, false, true));
                await LoadDataAsync(FeedDirection.Previous, true);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
            finally
            {
                // Runs on success or failure, so the refreshing and reloading indicators are
                // cleared either way.
                IsRefreshing = false;
                IsChangingRadiusAndReloading = false;
            }
        }

        private void UpdateRadiusBarTitle()
        {
            var distanceString = _distanceConverter.GetString(
                Preferences.UserPreferences.DistanceUnit.Id,
                Convert.ToSingle(RadiusBarDistance), 1);

            var distanceNameString = Preferences.UserPreferences.DistanceUnit.Id.ToDistanceFullName();

            // Expanded, the title shows the unit's full name; collapsed, it shows the formatted
            // radius. The suffix names the fishing region when the location fell back to it,
            // otherwise the device position. For example, a collapsed bar with a device fix reads
            // as the radius text followed by AROUND ME.
            RadiusBarTitle = ((RadiusBarExpanded ? distanceNameString : distanceString).ToUpper() + " " +
                (_isFallbackToSetRegion ? "WITHIN MY FISHING REGION" : "AROUND ME"));
        }
    
        private async Task InviteFriends()
        {
            // Starts invite tracking with the Local Feed label, then opens the share menu in
            // invite mode with the add-friends message.
            await ExecuteProtected(() =>
            {
                MarketingTracker.StartTrackingInvite("Local Feed");
                var message = _shareMessageFactory.GetAddFriendsMessage();
                _sharingMenu.Show(this, message, Utilities.Sharing.SharingMenuMode.Invite);
                return Task.CompletedTask;
            });
        }

        protected override async Task<(IList<FeedItem> feedItems, Pagination pagination)> GetFeed(string token, FeedDirection direction,
            System.Threading.CancellationToken cancellationToken)
        {
            // Without coordinates no request is made, and an empty list with a new Pagination is
            // returned.
            if (Coordinates != null)
            {
                _lastCoordinates = Coordinates;
                // The float radius is cast to int, dropping any fraction of a meter.
                var result = await _feedService.GetLocalFeed(15, token, direction, Coordinates, (int)_range, cancellationToken);
                // Only an empty first page (no token) is tracked; a null list or an empty later
                // page is not.
                if (result.Item1 != null && !result.Item1.Any() && string.IsNullOrEmpty(token))
                    TrackLocalFeedEmpty(result.Item1);

                return result;
            }

            return (new List<FeedItem>(), new Pagination());
        }

        private void TrackLocalFeedEmpty(IList<FeedItem> itemList)
        {
            // Coordinates are formatted with the invariant culture so the decimal separator is
            // always a dot, and joined as latitude then longitude. Coordinates is non-null here
            // because GetFeed calls this only inside its null check.
            var attributes = new Dictionary<string, object>
            {
                {"coordinates", Coordinates.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + Coordinates.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                {"region_size", RadiusBarDistance.ToString()}
            };

            MarketingTracker.TrackEvent("local_feed_empty", attributes);
        }

        protected override Utilities.FeedsType GetFeedType()
        {
            return Utilities.FeedsType.Local;
        }
    }
}
