/*
 * Drives the media selection screen, used either as a step in post creation or as a picker that
 * returns chosen media. Launch options arrive directly or from the shared post-creation state, and
 * Initialize turns them into visibility flags, allowed media types and a step title. When the view
 * is created it checks storage and photo permissions, then loads the media library's main album;
 * the album picker can swap in another album. Continue either returns the selection as the picker
 * result, or stores it, copies the first item's location into the post and advances the creation
 * flow. Launch options and post state are saved to and restored from a bundle.
 */
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Services.MediaMetadata;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Utilities.Permissions;
using Microsoft.Maui.ApplicationModel;
using RenvaRex.Core.ViewModels.Post.Utils;

namespace RenvaRex.Core.ViewModels.Medias
{
    /// <summary>
    /// Returns a List&lt;Media&gt; result for MediaPickerLaunchParameters input, and also
    /// implements IMvxViewModel&lt;PostCreationParameters&gt; so it can be opened with the creation
    /// flow's parameter type.
    /// </summary>
    public class MediaPickerViewModel : BaseViewModelPicker<MediaPickerLaunchParameters, List<RenvaRex.Core.Models.Imaging.Media>>, IMvxViewModel<PostCreationParameters>
    {
        const string BundleKey = "MediaPickerViewModelBundleKey";

        /// <summary>
        /// Step counts per post type, inserted into the MediaPicker_StepTitle format string in
        /// Initialize.
        /// </summary>
        public const int CatchPostSteps = 3;
        public const int ReportPostSteps = 2;
        public const int LocationPostSteps = 2;
        public const int PhotoPostSteps = 2;
        
        public AspectRatio AspectRatio { get; private set; }

        public bool AutoOpenCamera { get; set; }

        /// <summary>
        /// True only in picker mode with an aspect ratio set; reading it requires the launch
        /// parameters to have been prepared.
        /// </summary>
        public bool EditPhotoAfterSelect => _mediaPickerLaunchParameters.LaunchedAsPicker && AspectRatio != null;

        public IMvxCommand MessageActionCommand { get; private set; }

        readonly IPostCreationState _postCreationState;
        readonly IPostCreationFlowService _postCreationFlowService;
        readonly IDevicePermissionsService _devicePermissionsService;
        readonly IMediaLibrary _mediaLibrary;
        readonly IMediaMetadataInspectorService _mediaMetadataInspectorService;
        readonly IMediaFilterHelper _mediaFilterHelper;

        MediaPickerLaunchParameters _mediaPickerLaunchParameters;

        public MediaPickerViewModel(ICoreServices coreServices,
                                    IDevicePermissionsService devicePermissionsService,
                                    IMediaLibrary mediaLibrary,
                                    IPostCreationState postCreationState,
                                    IPostCreationFlowService postCreationFlowService,
                                    IMediaMetadataInspectorService mediaMetadataInspectorService,
                                    IMediaFilterHelper mediaFilterHelper)
            : base(coreServices)
        {
            _postCreationState = postCreationState;
            _postCreationFlowService = postCreationFlowService;
            _devicePermissionsService = devicePermissionsService;
            _mediaMetadataInspectorService = mediaMetadataInspectorService;
            _mediaFilterHelper = mediaFilterHelper;
            _mediaLibrary = mediaLibrary;
            _continueCommand = new FAMvxAsyncCommand(Continue);
            _headingClickCommand = new FAMvxAsyncCommand(ExecHeadingClick);
            _mediaItemSelectedCommand = new FAMvxAsyncCommand<RenvaRex.Core.Models.Imaging.Media>(MediaItemSelected);
            MessageActionCommand = new FAMvxCommand(MessageAction);
            ViewName = "Media Picker";
        }

        /// <summary>
        /// Tapping the message opens the app's system settings only when permissions are missing;
        /// when the message shows because the album is empty, the tap does nothing.
        /// </summary>
        private void MessageAction()
        {
            if (!HasEnoughPermissions)
            {
                _devicePermissionsService.OpenAppSettings();
            }
        }

        IMvxCommand _headingClickCommand;
        IMvxCommand _continueCommand;
        IMvxCommand<Media> _mediaItemSelectedCommand;

        string _stepTitle;
        bool _isContinueVisible;
        bool _isDoneVisible;

        ObservableCollection<RenvaRex.Core.Models.Imaging.Media> _availableMediaItems;
        ObservableCollection<RenvaRex.Core.Models.Imaging.Media> _selectedMediaItems;

        List<Album> _savedAlbums;
        Album _currentAlbum;
        string _albumnName;
        bool _canAddPhoto;
        bool _canAddVideo;
        bool _navigatedAway;
        bool _launchedAsPicker;

        public IMvxCommand ContinueCommand => _continueCommand;

        public IMvxCommand HeadingClickCommand => _headingClickCommand;

        public IMvxCommand<Media> MediaItemSelectedCommand => _mediaItemSelectedCommand;

        public string StepTitle => _stepTitle;

        public bool IsContinueVisible 
        {
            get => _isContinueVisible;
            set
            {
                SetProperty(ref _isContinueVisible, value);
                RaisePropertyChanged(() => IsContinueVisible);
            }
        }

        public bool IsDoneVisible
        {
            get => _isDoneVisible;
            set
            {
                SetProperty(ref _isDoneVisible, value);
                // IsDoneHidden is computed from the same field and has no setter, so its change is
                // raised here.
                RaisePropertyChanged(() => IsDoneHidden);
            }
        }

        public ObservableCollection<Media> AvailableMediaItems
        {
            get => _availableMediaItems;
            set
            {
                SetProperty(ref _availableMediaItems, value);
            }
        }

        public ObservableCollection<Media> SelectedMediaItems
        {
            get => _selectedMediaItems;
            set
            {
                SetProperty(ref _selectedMediaItems, value);
            }
        }

        public Album CurrentAlbum
        {
            get => _currentAlbum;
            set
            {
                SetProperty(ref _currentAlbum, value);
            }
        }

        public string AlbumName
        {
            get => _albumnName;
            set
            {
                SetProperty(ref _albumnName, value);
            }
        }

        public bool CanAddPhoto
        {
            get => _canAddPhoto;
            set
            {
                SetProperty(ref _canAddPhoto, value);
            }
        }

        public bool CanAddVideo
        {
            get => _canAddVideo;
            set
            {
                SetProperty(ref _canAddVideo, value);
            }
        }

        public bool IsDoneHidden => !_isDoneVisible;

        /// <summary>
        /// Keys written in SaveStateToBundle: this view model's launch parameters and the shared
        /// post-creation state.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string>() { BundleKey, nameof(IPostCreationState) };

        public bool LaunchedAsPicker { get => _launchedAsPicker; protected set => _launchedAsPicker = value; }

        /// <summary>
        /// Starts true so the permission message stays hidden until ViewCreated has checked; the
        /// setter also raises ShowMessage because that depends on this value.
        /// </summary>
        bool _hasEnoughPermissions = true;
        public bool HasEnoughPermissions 
        { 
            get => _hasEnoughPermissions; 
            
            protected set
            {
                _hasEnoughPermissions = value;
                RaisePropertyChanged(() => HasEnoughPermissions);
                RaisePropertyChanged(() => ShowMessage);
            }
                    
        }

        /// <summary>
        /// Also starts true, hiding the empty-album message until InitMedia reports the album
        /// contents.
        /// </summary>
        bool _hasMedia = true;

        public bool HasMedia 
        { 
            get => _hasMedia; 
            
            protected set
            {
                SetProperty(ref _hasMedia, value);
                RaisePropertyChanged(() => ShowMessage);
            }
        }

        public int? MaxVideoDurationInSecs => RenvaRex.Core.Preferences.MaxVideoDurationInSecs;

        public string NoMediaTitle => Strings.MediaPickerEmptyTitle;

        /// <summary>
        /// Shown when either permissions are missing or the album is empty; for example, granted
        /// permissions with an empty album give true.
        /// </summary>
        public bool ShowMessage => !HasEnoughPermissions || !HasMedia;

        public override async Task Initialize()
        {
            await base.Initialize();

            if (_mediaPickerLaunchParameters != null)
            {
                // A null MediaItems starts an empty selection; the collection is new, so selecting
                // items does not change the parameters' list.
                SelectedMediaItems = new ObservableCollection<RenvaRex.Core.Models.Imaging.Media>(_mediaPickerLaunchParameters.MediaItems ?? new List<Media>());

                // Continue shows only in post-creation mode (neither picker nor edit), and Done
                // only in edit mode; for example, LaunchedAsPicker true with LaunchedToEditPix
                // false hides both.
                IsContinueVisible = !_mediaPickerLaunchParameters.LaunchedAsPicker && !_mediaPickerLaunchParameters.LaunchedToEditPix;
                IsDoneVisible = _mediaPickerLaunchParameters.LaunchedToEditPix;
                AspectRatio = _mediaPickerLaunchParameters.AspectRatio;
                AutoOpenCamera = _mediaPickerLaunchParameters.AutoOpenCamera;
                CanAddPhoto = _mediaPickerLaunchParameters.CanAddPhoto;
                // Video is allowed only when both the launch options and the app preference allow
                // it.
                CanAddVideo = _mediaPickerLaunchParameters.CanAddVideo && Preferences.CanUploadVideo;
                LaunchedAsPicker = _mediaPickerLaunchParameters.LaunchedAsPicker;

                // Post types without a case leave the step title null.
                switch (_mediaPickerLaunchParameters.PostType)
                {
                    case AddPostTypes.Catch:
                        _stepTitle = string.Format(Strings.MediaPicker_StepTitle, CatchPostSteps);
                        break;
                    case AddPostTypes.FishingSpot:
                        _stepTitle = string.Format(Strings.MediaPicker_StepTitle, LocationPostSteps);
                        break;
                    case AddPostTypes.Report:
                        _stepTitle = string.Format(Strings.MediaPicker_StepTitle, ReportPostSteps);
                        break;
                    case AddPostTypes.Generic:
                        _stepTitle = string.Format(Strings.MediaPicker_StepTitle, PhotoPostSteps);
                        break;
                }
            }
            else
            {
                // With no launch options the screen falls back to photos only, with Continue
                // hidden.
                IsContinueVisible = false;
                CanAddPhoto = true;
                CanAddVideo = false;
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Continue sets this flag before leaving for the next creation step; on return the
            // selection is rebuilt from the launch parameters' MediaItems, which Continue filled
            // with the selection at that moment.
            if (_navigatedAway)
            {
                SelectedMediaItems = new ObservableCollection<RenvaRex.Core.Models.Imaging.Media>(_mediaPickerLaunchParameters.MediaItems ?? new List<Media>());
                _navigatedAway = false;
            }
        }

        public override void Prepare(MediaPickerLaunchParameters parameter)
        {
            base.Prepare(parameter);

            _mediaPickerLaunchParameters = parameter;
        }

        /// <summary>
        /// The passed parameter is not read; the launch options come from the shared post-creation
        /// state, which must already hold MediaParametes.
        /// </summary>
        public void Prepare(PostCreationParameters parameter)
        {
            base.Prepare(_postCreationState.State.MediaParametes);

            _mediaPickerLaunchParameters = _postCreationState.State.MediaParametes;
        }

        /// <summary>
        /// Defaults to one photo when no launch options were given.
        /// </summary>
        public int MaxPhotos => _mediaPickerLaunchParameters != null ? _mediaPickerLaunchParameters.MaxPhotos : 1;

        /// <summary>
        /// Being async void, its exceptions cannot reach the caller, so they are handled here:
        /// TaskCanceledException is ignored and others are logged. Loading is hidden on every path
        /// before the base call runs.
        /// </summary>
        public async override void ViewCreated()
        {
            try
            {
                // Storage read and photo access are checked in turn, and each is requested only
                // when not already granted; when a rationale should be shown, the loading
                // indicator is hidden before the request.
                var storagePermission = await _devicePermissionsService.CheckStatusAsync<Permissions.StorageRead>();
                if (storagePermission != PermissionStatus.Granted)
                {
                    if (await _devicePermissionsService.ShouldShowRequestPermissionRationaleAsync<Permissions.StorageRead>())
                    {
                        LoadingService.HideLoading();
                    }

                    storagePermission = await _devicePermissionsService.RequestAsync<Permissions.StorageRead>();
                }

                var photosPermission = await _devicePermissionsService.CheckStatusAsync<Permissions.Photos>();
                if (photosPermission != PermissionStatus.Granted)
                {
                    if (await _devicePermissionsService.ShouldShowRequestPermissionRationaleAsync<Permissions.Photos>())
                    {
                        LoadingService.HideLoading();
                    }

                    photosPermission = await _devicePermissionsService.RequestAsync<Permissions.Photos>();
                }

                // Both permissions must be granted; one denial is enough to show the permission
                // message.
                HasEnoughPermissions = storagePermission == PermissionStatus.Granted && photosPermission == PermissionStatus.Granted;

                if (HasEnoughPermissions)
                {
                    // The album is loaded only once; a later ViewCreated with an album already set
                    // keeps it.
                    if (CurrentAlbum == null)
                    {
                        await InitMedia();
                    }
                }
                else if (storagePermission != PermissionStatus.Unknown || photosPermission != PermissionStatus.Unknown)
                {
                    // When a permission was answered but not granted, existing collections are
                    // kept and missing ones are replaced by empty ones, so the lists are non-null
                    // while the message shows; if both stay Unknown, nothing is set here.
                    SelectedMediaItems = SelectedMediaItems ?? new ObservableCollection<Media>();
                    AvailableMediaItems = AvailableMediaItems ?? new FAObservableCollection<Media>();
                    LoadingService.HideLoading();
                }
            }
            catch (TaskCanceledException)
            {}
            catch (Exception e)
            {
                Log.Exception(e);
                LoadingService.HideLoading();
            }

            LoadingService.HideLoading();
            base.ViewCreated();
        }

        /// <summary>
        /// On the first call, loads the main album matching the allowed photo and video types;
        /// later calls refresh the existing album instead. It then publishes the album's name,
        /// whether it has media, and its items. ViewCreated and RefreshAsync both use it.
        /// </summary>
        async Task InitMedia()
        {
            if (SelectedMediaItems == null)
            {
                SelectedMediaItems = new ObservableCollection<RenvaRex.Core.Models.Imaging.Media>();
            }
                
            if (CurrentAlbum == null)
            {
                // AliveToken is passed to the library so the load can be cancelled.
                CurrentAlbum = await _mediaLibrary.GetMainAlbum(AliveToken, CanAddPhoto, CanAddVideo);
            }
            else
            {
                CurrentAlbum.Refresh();                    
            }

            AlbumName = CurrentAlbum?.Name ?? string.Empty;
            HasMedia = CurrentAlbum?.HasMedia ?? false;
            AvailableMediaItems = CurrentAlbum.Items;
        }

        /// <summary>
        /// Opens the album picker with the current album and any albums kept from an earlier visit;
        /// a null result leaves the album, name and items unchanged.
        /// </summary>
        public async Task ExecHeadingClick()
        {
            var result = await NavigationService.Navigate<MediaAlbumPickerViewModel, MediaAlbumPickerViewModel.Parameters, MediaAlbumPickerViewModel.Result>(new MediaAlbumPickerViewModel.Parameters
            {
                CanAddPhoto = CanAddPhoto,
                CanAddVideo = CanAddVideo,
                CurrentAlbum = CurrentAlbum,
                Albums = _savedAlbums
            });
            if (result != null)
            {
                CurrentAlbum = result.CurrentAlbum;
                _savedAlbums = result.Albums;

                AlbumName = result.CurrentAlbum.Name;
                AvailableMediaItems = CurrentAlbum.Items;
            }
        }

        /// <summary>
        /// Re-reads the current album's contents in place without replacing AvailableMediaItems;
        /// does nothing before an album is loaded.
        /// </summary>
        public void RefreshCurrentAlbum()
        {
            if (CurrentAlbum != null)
            {
                CurrentAlbum.Refresh();
            }
        }

        /// <summary>
        /// Disposes the current album and every saved album; the fields are written directly, so no
        /// change notification is raised while the view is destroyed.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            _currentAlbum?.Dispose();
            _currentAlbum = null;

            if (_savedAlbums != null)
            {
                foreach (var album in _savedAlbums)
                {
                    album.Dispose();
                }
                _savedAlbums.Clear();
            }

            _savedAlbums = null;
        }

        /// <summary>
        /// In picker mode a tap returns the item at once as a one-item result; in other modes the
        /// tap does nothing here.
        /// </summary>
        public async Task MediaItemSelected(Media media)
        {
            if (LaunchedAsPicker)
            {
                var items = new List<Media>();
                items.Add(media);

                await SetPickerResult(items);
            }
        }

        /// <summary>
        /// Three cases: edit mode returns the whole selection as the picker result; picker mode
        /// does nothing, since items return on tap; post-creation mode stores the selection and
        /// advances the flow.
        /// </summary>
        public async Task Continue()
        {
            if (!_mediaPickerLaunchParameters.LaunchedToEditPix)
            {
                if (!LaunchedAsPicker)
                {
                    var mediaList = SelectedMediaItems.ToList();
                    // The selection is written to the launch parameters before the empty checks,
                    // so it is kept there even when the method returns early.
                    _mediaPickerLaunchParameters.MediaItems = mediaList;

                    // With nothing selected, generic posts show an alert and stop, and fishing
                    // spots continue without media. Other types ask for confirmation, and a true
                    // result (the button labeled with the add-photo string) returns to the picker
                    // instead of continuing.
                    if(mediaList.Count() == 0)
                    {
                        if (_mediaPickerLaunchParameters.PostType == AddPostTypes.Generic)
                        {
                            await UserInteraction.LowPriorityAlertAsync(Strings.PleaseSelectAPhotoOrVideo, AlertLength.Long, false);
                            return;
                        }
                        else if (_mediaPickerLaunchParameters.PostType != AddPostTypes.FishingSpot)
                        {
                            var shouldPostWithoutPhoto = await UserInteraction.ShowConfirmCancelAsync(Strings.MediaPickerContinueNoImagesMessage, Strings.AddPhotoOrVideo, Strings.NoThanks, "empty_image_placeholder");
                            if (shouldPostWithoutPhoto)
                            {
                                return;
                            }
                        }
                    }
                    
                    // Set before navigating so that ViewAppeared restores the selection when the
                    // view appears again.
                    _navigatedAway = true;
                    // Only the first selected item is inspected for a location.
                    var media = mediaList?.FirstOrDefault();
                    IMediaMetadataInspectorResult mediaMetadataResult = null;

                    if (media != null)
                    {
                        var locationPermission = await _devicePermissionsService.CheckStatusAsync<MediaLocationPermission>();
                        if (locationPermission != PermissionStatus.Granted)
                        {
                            locationPermission = await _devicePermissionsService.RequestAsync<MediaLocationPermission>();
                        }

                        // Metadata is read only with media location permission; when it is denied,
                        // or the media has no location, the post's location is left as it was.
                        if (locationPermission == PermissionStatus.Granted)
                        {
                            mediaMetadataResult = await _mediaMetadataInspectorService.GetMetadata(media);

                            if(mediaMetadataResult != null && mediaMetadataResult.HasLocation())
                            {
                                _postCreationState.State.Post.Location = mediaMetadataResult.Location;
                            }
                        }
                    }

                    await _postCreationFlowService.NavigateToNextStep(PostCreationStep.MediaPicker);
                }
            }
            else
            {
                await SetPickerResult(SelectedMediaItems.ToList());
            }
        }

        /// <summary>
        /// Checks media location permission and requests it only when not granted, returning the
        /// final status.
        /// </summary>
        public async Task<PermissionStatus> CheckMediaLocationPermission()
        {
            var permissionsStatus = await _devicePermissionsService.CheckStatusAsync<MediaLocationPermission>();

            if (permissionsStatus != PermissionStatus.Granted)
            {
                permissionsStatus = await _devicePermissionsService.RequestAsync<MediaLocationPermission>();
            }

            return permissionsStatus;
        }

        /// <summary>
        /// Returns true only when camera permission ends up granted; every other status, Unknown
        /// included, gives false. A rationale alert is shown before the request when one should be
        /// shown.
        /// </summary>
        public async Task<bool> CanUseCamera()
        {
            bool result = false;

            var cameraPermission = await _devicePermissionsService.CheckStatusAsync<Permissions.Camera>();
            if (cameraPermission != PermissionStatus.Granted)
            {
                if (await _devicePermissionsService.ShouldShowRequestPermissionRationaleAsync<Permissions.Camera>())
                {
                    await UserInteraction.ShowBootAsync(new AlertSettings { Message = Strings.Permissions_CameraAccessRequestText, Title = Strings.Permissions_CameraAccessRequestTitle, ConfirmTitle = "OK", Mode = BootAlertMode.Alert });
                }

                cameraPermission = await _devicePermissionsService.RequestAsync<Permissions.Camera>();
            }

            if (cameraPermission == PermissionStatus.Granted)
            {
                result = true;
            }
            else if (cameraPermission != PermissionStatus.Unknown)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Saves the launch options as JSON under BundleKey and lets the post-creation state save
        /// its own entry, matching the two BundleKeys.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_mediaPickerLaunchParameters);
            _postCreationState.SaveToBundle(bundle);
        }

        /// <summary>
        /// Called per restored key. The own key restores the launch options from JSON, then the
        /// post-creation state reloads itself if the key is its own. Whenever that state holds
        /// media parameters, they replace the restored copy.
        /// </summary>
        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                _mediaPickerLaunchParameters = CoreServices.JsonService.DeserializeObject<MediaPickerLaunchParameters>(serializedParameter);
            }
            _postCreationState.ReloadFromBundleIfNeeded(bundleKey, serializedParameter);

            var postState = _postCreationState?.State?.MediaParametes;
            if (postState != null)
            {
                _mediaPickerLaunchParameters = postState;
            }
        }

        /// <summary>
        /// Marks refreshing around InitMedia, which refreshes the existing album rather than
        /// loading a new one when an album is already set.
        /// </summary>
        protected override async Task RefreshAsync()
        {
            IsRefreshing = true;
            await InitMedia();
            IsRefreshing = false;
            await base.RefreshAsync();
        }
    }
}
