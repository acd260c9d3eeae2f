/*
 * Concrete report screen that pre-fills the location and the water name, lets the user move the
 * pin, and submits the report to the admin log service. Initialize reads the device location into
 * MapLocation and asks the body-of-water service for a name at that point. A location change opens
 * the exact location picker and geocodes the chosen point; if a named record exists, the user is
 * asked whether to still report, and the screen closes unless they confirm. A flag records whether
 * the name was typed, so geocoded names replace only blank or auto-filled ones. A cancellation
 * source linked to AliveToken is replaced on each location change and canceled when the view is
 * destroyed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.GeoLocation;
using RenvaRex.Core.Models.BodyOfWater;

namespace RenvaRex.Core.ViewModels.BodyofWater
{
    public class ReportMissingBodyOfWaterViewModel : BaseReportMissingBodyOfWaterViewModel
    {
        private readonly ILocationService _locationService;
        private readonly IBodyOfWaterService _bodyOfWaterService;
        private readonly IRetryableService _retryableService;
        private CancellationTokenSource _cts;
        /// <summary>
        /// False while a location pick and its lookup are in progress, true once the name lookup
        /// has finished.
        /// </summary>
        private bool _isBowNameLoaded;
        /// <summary>
        /// Set by any write through the Name property and cleared again by SetWaterName, so it is
        /// true only for names that did not come from geocoding.
        /// </summary>
        private bool _isNameManualInput = false;

        public ReportMissingBodyOfWaterViewModel(ICoreServices coreServices,
            IMvxHelper mvxHelper,
            IAdminLogService adminLogService,
            ILocationService locationService,
            IBodyOfWaterService bodyOfWaterService,
            IRetryableService retryableService)
            : base(coreServices, mvxHelper, adminLogService)
        {
            _locationService = locationService;
            _bodyOfWaterService = bodyOfWaterService;
            _retryableService = retryableService;

            MainCommand = ReportCommand;
            // Linked to AliveToken, so lookups also stop when the view model's lifetime token is
            // canceled.
            _cts = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
        }

        public override string MainActionTitle => Strings.SubmitReport.ToUpper();

        public override string TapToUpdateLocationText => Strings.TapToSelectALocationNow;

        public override string InstructionsText => string.Format(Strings.HelpYourCommunityByProvidingAccurateInformationAboutThisXLocation,
            EntityType.BodyOfWater.Singularize());

        /// <summary>
        /// Every assignment counts as manual input, including bindings; SetWaterName resets the
        /// flag right after its own assignment.
        /// </summary>
        public override string Name
        {
            get => base.Name;
            set
            {
                base.Name = value;
                _isNameManualInput = true;
            }
        }

        public bool IsBowNameLoaded
        {
            get => _isBowNameLoaded;
            set => SetProperty(ref _isBowNameLoaded, value);
        }

        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();

                // If the location service returns null or no coordinates, location becomes null,
                // and the lookup below then returns null without calling the service.
                var location = (await _locationService.GetLocationAsync(LocationRequest.Any))?.Coordinates?.ToPoint();
                MapLocation = location;

                var waterName = await BodyOfWaterNameForLocationAsync(location);
                // Marked as auto-filled, so a later location pick may overwrite it.
                SetWaterName(waterName);

                // Reached only on success; if an exception occurs, the flag keeps its default of
                // false.
                IsBowNameLoaded = true;
            }
            catch (Exception ex)
            {
                // Failures in the location or name lookup are logged and shown as a long alert
                // instead of escaping Initialize.
                Log.Exception(ex);
                UserInteraction.LowPriorityAlert(Strings.GeneralAppErrorMessage,
                    AlertLength.Long);
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // Stops any geocoding still running from a location change.
            _cts?.Cancel();
        }

        protected override async Task ChangeLocationAsync()
        {
            await ExecuteProtected(async () =>
            {
                // Cancels the previous lookup before creating a new source, so a result from an
                // earlier pick cannot trigger the record prompt after a newer one.
                _cts?.Cancel();
                _cts = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                // The last delegate passed to ExecuteProtected sets this back to true.
                IsBowNameLoaded = false;


                var result = await NavigationService.Navigate
                    <ExactLocationPickerViewModel, ExactLocationPickerViewModel.Parameters, Coordinate>(new ExactLocationPickerViewModel.Parameters
                {
                    IsEditing = true,
                    Coordinates = _mapLocation == null || _mapLocation.Latitude == null ? null : new Coordinate
                    {
                        Latitude = _mapLocation.Latitude.Value,
                        Longitude = _mapLocation.Longitude.Value
                    },
                    MarkerIcon = "pin_bow" // The pin that will be used.
                });

                // A null result means no coordinate came back, and the current location is kept.
                if (result != null)
                {
                    MapLocation = result.ToPoint();

                    await CheckForExistingBowRecord(MapLocation);
                }

            }, null, () =>
            {
                IsBowNameLoaded = true;
                return Task.CompletedTask;
            });
        }

        private void SetWaterName(string name)
        {
            Name = name;
            _isNameManualInput = false;
        }


        /// <summary>
        /// Uses the current _cts token, so a later location change or view destruction cancels this
        /// lookup. A blank or missing name means there is no record, and no prompt is shown.
        /// </summary>
        private async Task CheckForExistingBowRecord(Point point)
        {
            var name = await BodyOfWaterNameForLocationAsync(point, _cts.Token);

            if (string.IsNullOrWhiteSpace(name))
                return;

            var resultNo = await UserInteraction.ShowConfirmCancelAsync(
                string.Format(Strings.WeVeFoundARecordWithTheNameXDoYouStillWantToReportIt, name),
                Strings.Yes,
                Strings.No,
                "popup_alert_icon",
                Strings.WaterFound);

            // Closes the screen when the user does not confirm that they still want to report.
            if (!resultNo)
            {
                await NavigationService.Close(this, default(CancellationToken));
                return;
            }

            // A typed name is kept, and only a blank or auto-filled name is replaced. For example,
            // a typed "North Pond" survives confirming a found record named "Lake A", while an
            // auto-filled name becomes "Lake A".
            if (string.IsNullOrWhiteSpace(Name) || !_isNameManualInput)
                SetWaterName(name);
        }

        /// <summary>
        /// Returns null when either coordinate is missing, when the service returns null, or on any
        /// exception, including cancellation, which is logged rather than thrown.
        /// </summary>
        private async Task<string> BodyOfWaterNameForLocationAsync(Point location, CancellationToken token = default(CancellationToken))
        {
            // Null Detected
            if (location?.Latitude == null || location?.Longitude == null)
                return null;

            try
            {
                var cts = CancellationTokenSource.CreateLinkedTokenSource(token);

                return (await _bodyOfWaterService.GeocodeBodyOfWaterAsync(location.Latitude.Value,
                    location.Longitude.Value, cts.Token))?.WaterName;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }

            return null;
        }

        /// <summary>
        /// Checks run in order: the base name check, then a required location, then internet
        /// connectivity. The first failure shows its own alert and stops the rest.
        /// </summary>
        protected override async Task<bool> Validate()
        {
            if (! await base.Validate())
                return false;

            if (MapLocation == null)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(
                    Strings.PleaseReviewYourInput,
                    Strings.ExactLocationIsRequired,
                    "OK", "");

                return false;
            }

            if (!CoreServices.Networking.IsInternetConnected)
            {
                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Mode = BootAlertMode.Alert,
                    Message = Strings.NoNetworkMessage,
                    Title = Strings.OopsExclamationMark
                });

                return false;
            }

            return true;
        }

        protected override async Task ReportAsync(AddMissingBodyOfWaterModel model)
        {
            try
            {
                // The loading indicator covers the whole submission and is hidden on both the
                // success and the failure path.
                LoadingService.ShowLoading(null);

                // The admin report call runs through the retry service; anything that still throws
                // lands in the catch below.
                await _retryableService.ExecuteApiAsync(async () =>
                    await _adminLogService.AdminBodyOfWaterReport(model));

                LoadingService.HideLoading();

                await UserInteraction.ShowAlertSingleOptionAsync(
                    Strings.SubmissionSent.ToUpper(),
                    Strings.BodyOfWaterReportedMessage,
                    Strings.OK.ToUpper(), "email_alert_icon");

                // Closes only after the awaited confirmation alert completes.
                await NavigationService.Close(this, default(CancellationToken));
            }
            catch (Exception ex)
            {
                // HideLoading on the success path was skipped, so it runs here. The screen stays
                // open, and the user can submit again.
                LoadingService.HideLoading();
                Log.Exception(ex);

                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Mode = BootAlertMode.Alert,
                    Message = Strings.GeneralAppErrorMessage,
                    Title = Strings.OopsExclamationMark
                });
            }
        }
    }
}
