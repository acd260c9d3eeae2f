/*
 * Collects a report of a fish species missing from the catalogue and sends it to an admin log
 * service. The report holds a common name passed in at navigation, an optional photo and a map
 * location. Initialize seeds the location from the device. The photo and location commands open
 * picker screens and keep what they return in fields. The save command then validates the input,
 * queues any local photo for upload, submits the report through a retry wrapper and closes the
 * screen. Only the draft model is written to the state bundle, as JSON under one key, and it is
 * swapped in whole on restore.
 */
using System;
using System.Threading;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.CustomMvx.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.ViewModels.GeoLocation;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.ViewModels.FishSpecies
{
    public class AddMissingSpeciesViewModel : BaseViewModel, IMvxViewModel<AddMissingSpeciesViewModel.Parameter>
    {
        /// <summary>
        /// The draft model's JSON is stored under this key, which is also the only entry in
        /// BundleKeys; OnSerializedDataRestored matches on it.
        /// </summary>
        private const string BundleKey = nameof(AddMissingSpeciesViewModel) + "BundleKey";
        private readonly IAdminLogService _adminLogService;
        private readonly IMediaBlobNameResolver _mediaBlobNameResolver;
        private readonly IMediaOutbox _mediaOutboxService;
        private readonly ILocationService _locationService;
        private readonly IRetryableService _retryableService;

        // Properties
        public AddMissingSpeciesModel NewFishSpecies { get; private set; } = new()
        {
            Id = GuidHelpers.ToStringID(Guid.NewGuid())
        };
        private Media _coverImageMediaItem;
        private Point _selectedLocation;
        /// <summary>
        /// Null means no photo has been picked. SaveNewSpecies reads this field, not
        /// CoverImageMediaItem, to decide on the photo prompt and the upload.
        /// </summary>
        private Media _selectedPhoto;

        // Overrides
        protected override IList<string> BundleKeys { get; set; } = [ BundleKey ];

        public AddMissingSpeciesViewModel(
            ICoreServices coreServices,
            IAdminLogService adminLogService,
            IRetryableService retryableService,
            IMediaBlobNameResolver mediaBlobNameResolver,
            IMediaOutbox mediaOutboxService,
            ILocationService locationService)
            : base(coreServices)
        {
            _adminLogService = adminLogService;
            _mediaBlobNameResolver = mediaBlobNameResolver;
            _mediaOutboxService = mediaOutboxService;
            _locationService = locationService;
            _retryableService = retryableService;
            // Each command wraps one async method of this class.
            AttachPhotoCommand = new RenvaRex.Core.CustomMvx.ViewModels.FAMvxAsyncCommand(AttachPhoto, null); 
            SelectLocationCommand = new RenvaRex.Core.CustomMvx.ViewModels.FAMvxAsyncCommand(SelectLocation, null);
            SaveNewSpeciesCommand = new RenvaRex.Core.CustomMvx.ViewModels.FAMvxAsyncCommand(SaveNewSpecies, null);
        }

        // Properties
        public Media CoverImageMediaItem
        {
            get => _coverImageMediaItem;
            set
            {
                _coverImageMediaItem = value;
                // Raises the change notice on every set, even when the same item is assigned
                // again; SelectedLocation below uses SetProperty instead.
                RaisePropertyChanged(() => CoverImageMediaItem);
            }
        }

        public Point SelectedLocation
        {
            get => _selectedLocation;
            set
            {
                SetProperty(ref _selectedLocation, value);
            }
        }

        // IMvxViewModel implementation
        public void Prepare(Parameter parameter)
        {
            // Fills the name on the model created at field initialisation; a restored bundle later
            // replaces that whole model, name included.
            NewFishSpecies.CommonName = parameter.FishSpeciesName;
        }

        // Bundle behaviours
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Stores the full draft; Location is copied into it only during save, so a selection
            // made before then is not part of this JSON.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(NewFishSpecies);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            base.OnSerializedDataRestored(bundleKey, serializedParameter);
            // Other keys are left to the base class alone.
            if (bundleKey == BundleKey)
            {
                NewFishSpecies = CoreServices.JsonService.DeserializeObject<AddMissingSpeciesModel>(serializedParameter);
            }
        }

        public override async Task Initialize()
        {
            try
            {
                // The title is set before the location lookup, so it is in place even when that
                // lookup throws into the catch below.
                ViewName = (AttributedText)Strings.ReportAMissingFishSpecies;

                await InitializeData();
            }
            catch (System.Exception e)
            {
                Log.Exception(e);
                UserInteraction.LowPriorityAlert(GetErrorMessage(e));
            }
        }

        /// <summary>
        /// A NoNetworkConnectionException gets the no-network text; every other exception type gets
        /// the general error text.
        /// </summary>
        private string GetErrorMessage(System.Exception ex) => ex switch
        {
            NoNetworkConnectionException => Strings.Common_NoNetwork,
            _ => Strings.Common_GeneralAppError
        };

        public async Task InitializeData()
        {
            // If the result or its coordinates are null, SelectedLocation stays null and the later
            // save sends no location.
            var locationResult = await _locationService.GetLocationAsync(LocationRequest.Any, CancellationToken.None);

            if(locationResult?.Coordinates != null)
            {
                SelectedLocation = new Point() { Latitude = locationResult.Coordinates.Latitude, Longitude = locationResult.Coordinates.Longitude };
            }
        }

        public async Task AttachPhoto()
        {
            // Only still images can be picked, and each pick opens the editor before it returns.
            var opts = new MediaPickerOptions() 
            { 
                AllowImages = true, 
                AllowVideos = false, 
                ForceEditAfterSelection = true,
                AspectRatio = new() { X = 0, Y = 0 }
            };

            var media = await NavigationService.Navigate<MediaSelectorViewModel, MediaPickerOptions, IReadOnlyList<Media>>(opts);

            if (media != null)
            {
                // Only the first returned item is used. An empty list clears _selectedPhoto but
                // leaves CoverImageMediaItem showing the previous photo.
                _selectedPhoto = media.FirstOrDefault();

                if (_selectedPhoto != null)
                {
                    CoverImageMediaItem = _selectedPhoto;
                }
            }
        }

        public async Task SelectLocation()
        {
            var exactPosition = new GeoLocationExactPositionModel
            {
                IsFromGeoLocation = false,
                Name = Strings.ExactLocation.ToUpper()
            };

            if (SelectedLocation == null)
            {
                LoadingService.ShowLoading();

                var result = await _locationService.GetLocationAsync(request: LocationRequest.NoRegion);
                LoadingService.HideLoading();

                if (result?.Coordinates != null)
                {
                    exactPosition.ExactLatitude = result.Coordinates.Latitude;
                    exactPosition.ExactLongitude = result.Coordinates.Longitude;
                }
            }
            else
            {
                exactPosition.ExactLatitude = SelectedLocation.Latitude.Value;
                exactPosition.ExactLongitude = SelectedLocation.Longitude.Value;
            }
            
            // The picker opens at the current selection, or with null coordinates when no latitude
            // is known.
            var task = await NavigationService.Navigate<ExactLocationPickerViewModel, ExactLocationPickerViewModel.Parameters, Coordinate>(
                new ExactLocationPickerViewModel.Parameters
                {
                    IsEditing = true,
                    Coordinates = SelectedLocation?.Latitude !=null ? new Coordinate { Latitude = SelectedLocation.Latitude.Value, Longitude = SelectedLocation.Longitude.Value } : null,
                    MarkerIcon = "marker"
                });

            // A null result leaves the earlier location in place; a coordinate replaces it with a
            // new Point.
            if(task != null)
            {
                SelectedLocation = new Point() { Latitude = task.Latitude, Longitude = task.Longitude };
            }
        }

        private async Task UploadPhoto(AddMissingSpeciesModel model)
        {
            // The upload is tied to the report through EntityType.FishSpecies and the model Id.
            // Its caption is Description plus " Photo", for example "Striped fin Photo". A null
            // Description gives just " Photo".
            await _mediaOutboxService.SubmitForUpload(_selectedPhoto, BlobContainers.FishSpecies, model.Description + " Photo", EntityType.FishSpecies, model.Id);
            model.Photo = _selectedPhoto;
        }

        private async Task SaveNewSpecies()
        {
            try
            {
                // Copied at save time, so the report carries whatever the picker or the startup
                // lookup left, possibly null.
                NewFishSpecies.Location = SelectedLocation;

                // A null or empty name shows the alert and ends the save before any upload or
                // submit.
                if (string.IsNullOrEmpty(NewFishSpecies.CommonName))
                {
                    await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, Strings.CommonNameRequired, "OK", "");
                    return;
                }

                // With no photo, a true answer opens the picker and ends this save, so the user
                // has to press save again. A false answer goes on without a photo.
                if (_selectedPhoto == null)
                {
                    var submitOMissing = await UserInteraction.ShowConfirmCancelAsync(Strings.PhotoValidation, Strings.OK, Strings.Cancel, EntityType.FishSpecies.GetNoEntitiesPlaceholder(), Strings.Report);
                    if (submitOMissing)
                    {
                        await AttachPhoto();
                        return;
                    }
                }

                LoadingService.ShowLoading();

                // Only a photo with a LocalImageItem is queued; otherwise model.Photo is not set
                // here.
                if (_selectedPhoto?.LocalImageItem != null)
                {
                    await UploadPhoto(NewFishSpecies);

                }
                
                LoadingService.HideLoading();
                // The report is sent through the retry service. Loading is already hidden, so no
                // indicator shows during this call.
                await _retryableService.ExecuteApiAsync(async ()=> await _adminLogService.AdminFishSpeciesReport(NewFishSpecies));

                // Reached only after the report call returns without throwing; the screen then
                // closes.
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.GetString("SubmissionSent"), Strings.GetString("FishSpeciesReportUpdated"), Strings.GetString("OK"), "email_alert_icon");

                await NavigationService.Close(this);
            }
            catch (ApiServiceException)
            {
                // The required-field message is shown for any ApiServiceException thrown in the
                // try block.
                await UserInteraction.ShowAlertSingleOptionAsync("", Strings.GetString("CommonFieldRequiredMessage"), Strings.GetString("Alert"), Strings.GetString("OK"));
            }
            catch (System.Exception e)
            {
                // A failed photo queueing skips the HideLoading above.
                LoadingService.HideLoading();
                // Other failures are only logged. The user sees no alert and the screen stays
                // open, so save can be pressed again.
                Log.Exception(e);
            }
        }


        // Commands
        public IMvxCommand AttachPhotoCommand { get; }
        public IMvxCommand SelectLocationCommand { get; }
        public IMvxCommand SaveNewSpeciesCommand { get; }

        /// <summary>
        /// The navigation parameter; Prepare copies FishSpeciesName into the draft's CommonName.
        /// </summary>
        public class Parameter
        {
            public string FishSpeciesName { get; set; }
        }
    }
}
