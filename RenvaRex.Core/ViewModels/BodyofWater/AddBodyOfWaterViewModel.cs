/*
 * Lets the user report a missing body of water: it records a location and a main and alternate
 * name in `MissingBodyOfWater`, then sends it as an admin report. On start it geocodes the device
 * location to prefill both names. Picking a new spot through the exact-location picker stores the
 * point in `_point`. When the view reappears, that point is geocoded again and the user can take
 * the found names or leave the screen. Submission checks connectivity, a name and a location, in
 * that order, before calling the report service with retries.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.GeoLocation;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.BodyofWater
{
    public class AddBodyOfWaterViewModel : BaseViewModel
    {
        /// <summary>
        /// Kept in step with `MissingBodyOfWater` only through `WaterName`, which reads and writes
        /// the model directly.
        /// </summary>
        private string _waterName;
        private string _alternateName;
        private bool _isBowNameLoaded;
        /// <summary>
        /// Becomes true when the bound `WaterName` setter runs and goes back to false in
        /// `SetWaterName`, so it stays true only after a user edit. A later geocode result then
        /// does not overwrite typed text.
        /// </summary>
        private bool _isNameManualIput;
        private bool _isAltNameManualIput;
        /// <summary>
        /// Created anew for each location pick. `CheckForExistingBowRecord` uses its token, and
        /// `ViewDestroy` cancels it.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// Pending point from the last completed pick, waiting for `ViewAppeared` to look it up.
        /// </summary>
        private Point _point;
        private readonly IRetryableService _retryableService;
        public IAdminLogService AdminLogService { get; }
        public ILocationService LocationService { get; }
        public IBodyOfWaterService BodyOfWaterService { get; }
        public INetworking NetworkingService { get; }
        public IMvxAsyncCommand SubmitNewBodyOfWaterCommand { get; }
        public IMvxAsyncCommand ChangeLocationCommand { get; }

        public AddMissingBodyOfWaterModel MissingBodyOfWater { get; }

        public AddBodyOfWaterViewModel(ICoreServices coreServices, IAdminLogService adminLogService, ILocationService locationService, IRetryableService retryableService, IBodyOfWaterService bodyOfWaterService, INetworking networkingService) : base(coreServices)
        {
            _retryableService = retryableService;
            AdminLogService = adminLogService;
            LocationService = locationService;
            BodyOfWaterService = bodyOfWaterService;
            NetworkingService = networkingService;
            SubmitNewBodyOfWaterCommand = new FAMvxAsyncCommand(SubmitNewBodyOfWaterAsync);
            ChangeLocationCommand = new MvxAsyncCommand(SelectLocationAsync);
            // The report gets a fresh string ID made from a new GUID, so each instance of this
            // screen submits as a separate record.
            MissingBodyOfWater = new AddMissingBodyOfWaterModel
            {
                Id = Utilities.GuidHelpers.ToStringID(Guid.NewGuid())
            };
        }

        public override async Task Initialize()
        {
            try
            {
                ViewName = "Report Missing Body of Water";
                // Any failed step in the null-conditional chain leaves `location` null; the name
                // lookup then returns two nulls and both names are cleared.
                var location = (await LocationService.GetLocationAsync(LocationRequest.Any))?.Coordinates?.ToPoint();
                MissingBodyOfWater.Location = location;

                // With no token passed, this first lookup can't be cancelled by `ViewDestroy`.
                var (bowName, alternateName) = await BodyOfWaterNameForLocationAsync(location);
                // Names set here are marked as not typed by the user, so a later pick may replace
                // them.
                SetWaterName(bowName);
                SetAlternateName(alternateName);
            
                IsBowNameLoaded = true;
                await base.Initialize();
            }
            catch (Exception exc)
            {
                // Any failure skips `base.Initialize()`, and `IsBowNameLoaded` stays false.
                Log.Exception(exc);
                UserInteraction.LowPriorityAlert(Strings.Common_GeneralAppError);
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // Cancels a geocode started by `ViewAppeared` after a pick, if one is still running.
            _cts?.Cancel();
        }

        public string Watermark => "Add Exact Position";
        public string ImageUrl => "pin_bow";

        public bool IsBowNameLoaded
        {
            get => _isBowNameLoaded;
            set => SetProperty(ref _isBowNameLoaded, value);
        }
        public string WaterName
        {
            get => MissingBodyOfWater.WaterName;
            set
            {
                MissingBodyOfWater.WaterName = value;
                RaisePropertyChanged();
                // Set after the model is updated. `SetWaterName` resets it, so only edits from the
                // view count as manual.
                _isNameManualIput = true;
            }
        }

        public string AlternateName 
        {
            get => MissingBodyOfWater.AlternateName;
            set 
            {
                MissingBodyOfWater.AlternateName = value;
                RaisePropertyChanged();
                _isAltNameManualIput = true;
            }
        }   

        public async Task SelectLocationAsync()
        {
            // Cancels any lookup still running for an earlier pick before making the token the
            // next lookup will use.
            _cts?.Cancel();
            _cts = new CancellationTokenSource();

            var initialPoint = new GeoLocationExactPositionModel
            {
                IsFromGeoLocation = false,
                Name = "EXACT LOCATION"
            };

            // With no stored location, the device position is fetched, with the loading indicator
            // shown around the fetch.
            if (MissingBodyOfWater.Location == null)
            {
                LoadingService.ShowLoading();
                var location = await LocationService.GetLocationAsync(LocationRequest.NoRegion);
                LoadingService.HideLoading();

                if(location?.Coordinates != null)
                {
                    initialPoint.ExactLatitude = location.Coordinates.Latitude;
                    initialPoint.ExactLongitude = location.Coordinates.Longitude;
                }
            }
            else if (MissingBodyOfWater.Location.Latitude.HasValue &&
                     MissingBodyOfWater.Location.Longitude.HasValue)
            {
                initialPoint.ExactLatitude = MissingBodyOfWater.Location.Latitude.Value;
                initialPoint.ExactLongitude = MissingBodyOfWater.Location.Longitude.Value;
            }

            var result = await NavigateToExactLocationAsync();
            // Marks the names as not loaded until `ViewAppeared` runs the lookup for the new point
            // and sets this back to true.
            IsBowNameLoaded = false;
            
            // A null result, meaning the picker closed without a choice, keeps the old location
            // and leaves `_point` null, so no lookup follows.
            if (result != null)
            {
                // The point is only stored here. The geocode and prompt run in `ViewAppeared` once
                // this screen shows again.
                _point = result.ToPoint();
                MissingBodyOfWater.Location = _point;
            }
        }
        
        /// <summary>
        /// An `async void` override, so exceptions are caught here; one that escapes would not
        /// reach the caller.
        /// </summary>
        public override async void ViewAppeared()
        {
            try
            {
                base.ViewAppeared();
                // _point is set only by a completed pick and is consumed here, so the lookup and
                // prompt run once per pick.
                var point = _point;
                _point = null;
                if (point != null)
                {
                    await CheckForExistingBowRecord(point);
                }
                IsBowNameLoaded = true;
            }
            catch (Exception exc)
            {
                Log.Exception(exc);
                UserInteraction.LowPriorityAlert(Strings.Common_GeneralAppError);
            }
        }

        private async Task CheckForExistingBowRecord(Point point)
        {
            // A cancelled or failed lookup yields a null name, and then no prompt is shown.
            var (name, alternateName) = await BodyOfWaterNameForLocationAsync(point, _cts.Token);

            if (!string.IsNullOrWhiteSpace(name))
            {
                var alert = string.Format(Strings.ReportMissingBoW_RecordFoundFormat, name);
                
                // Yes takes the found names into the form. No closes the screen without
                // submitting.
                if (await UserInteraction.ShowConfirmCancelAsync(alert, Strings.Common_Yes, Strings.Common_No, "popup_alert_icon", Strings.ReportMissingBoW_RecordFoundTitle))
                {
                    // A field is replaced only if it is blank or its value didn't come from
                    // typing. For example, a typed "Mill Pond" stays, but an empty or prefilled
                    // name is replaced.
                    if (string.IsNullOrWhiteSpace(WaterName) || !_isNameManualIput)
                    {
                        SetWaterName(name);    
                    }

                    if (string.IsNullOrWhiteSpace(AlternateName) || !_isAltNameManualIput)
                    {
                        SetAlternateName(alternateName);
                    }
                }
                else
                {
                    await NavigationService.Close(this);
                }
            }
        }

        private void SetAlternateName(string alternate)
        {
            AlternateName = alternate;

            _isAltNameManualIput = false;
        }
        
        private void SetWaterName(string name)
        {
            // Goes through the public setter so bindings are notified. The flag reset below has to
            // come after it, since the setter marks the value as manual.
            WaterName = name;
            
            _isNameManualIput = false;
        }

        private async Task<Coordinate> NavigateToExactLocationAsync()
        {
            // The current location is passed as the picker's starting coordinate when it has a
            // latitude; otherwise the picker gets no coordinates.
            var parameters = new ExactLocationPickerViewModel.Parameters
            {
                IsEditing = true,
                MarkerIcon = ImageUrl,
                Coordinates = MissingBodyOfWater.Location?.Latitude == null
                    ? null
                    : new Coordinate
                    {
                        Latitude = MissingBodyOfWater.Location.Latitude.Value,
                        Longitude = MissingBodyOfWater.Location.Longitude.Value
                    }
            };
            
            return await NavigationService.Navigate<ExactLocationPickerViewModel, ExactLocationPickerViewModel.Parameters, Coordinate>(parameters);
        }
        
        private async Task<(string name, string alternate)> BodyOfWaterNameForLocationAsync(Point location, CancellationToken token = default)
        {
            string name = null;
            string alternate = null;
            // Both coordinates must be present. Otherwise no request is made and both names come
            // back null.
            if (location?.Latitude != null && location?.Longitude != null)
            {
                try
                {
                    // Wraps the caller's single token; with the default token the request can't be
                    // cancelled.
                    using (var linked = CancellationTokenSource.CreateLinkedTokenSource(new[] { token }))
                    {
                        var result = await BodyOfWaterService
                            .GeocodeBodyOfWaterAsync(location.Latitude.Value, location.Longitude.Value, linked.Token);
                        name = result?.WaterName;
                        alternate = result?.AltNames;
                    }
                }
                catch (Exception exc)
                {
                    Log.Exception(exc);
                }
            }

            return (name, alternate);
        }

        private async Task SubmitNewBodyOfWaterAsync()
        {
            // Validation runs in order and stops at the first failure: network, then name, then
            // location.
            if (!NetworkingService.IsInternetConnected)
            {
                await UserInteraction.ShowBootAsync(new AlertSettings
                    {
                        Mode = BootAlertMode.Alert,
                        Message = Core.Resources.Strings.NoNetworkMessage,
                        Title = Core.Resources.Strings.OopsExclamationMark
                    }
                );
                return;
            }

            if (string.IsNullOrWhiteSpace(WaterName))
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Core.Resources.Strings.PleaseReviewYourInput, Core.Resources.Strings.BodyOfWaterNameRequired, "OK", string.Empty);
                return;
            }

            if (MissingBodyOfWater.Location == null)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Core.Resources.Strings.PleaseReviewYourInput, Core.Resources.Strings.ExactLocationIsRequired, "OK", string.Empty);
                return;
            }

            try
            {
                // The report call is wrapped by the retryable service; what it does with failures
                // is up to that service.
                var checkin = await _retryableService.ExecuteApiAsync(async () =>
                    await  AdminLogService.AdminBodyOfWaterReport(MissingBodyOfWater));

                await UserInteraction.ShowAlertSingleOptionAsync(Strings.GetString("SubmissionSent"), Strings.GetString("BodyOfWaterReportUpdated"), Strings.GetString("OK"), "email_alert_icon");
                await NavigationService.Close(this);
            }
            catch (Exception exc)
            {
                LoadingService.HideLoading();
                Log.Exception(exc);
                await UserInteraction.ShowBootAsync(new AlertSettings
                    {
                        Mode = BootAlertMode.Alert,
                        Message = Core.Resources.Strings.GeneralAppErrorMessage,
                        Title = Core.Resources.Strings.OopsExclamationMark
                    }
                );
            }
        }
    }
}
