/*
 * Drives a media picker screen that combines a browsable library of available media, a list of
 * chosen media and camera capture. Prepare must run before Initialize. Prepare stores the options,
 * fills in a video duration limit, configures the selected, available and platform-action
 * components, subscribes to selection events and ties disposal to AliveToken. Initialize then
 * requests library permissions, loads the album, builds the initial selection and marks the
 * selected items. User commands run through ExecuteProtected, and selection changes come back as
 * events that refresh the IsSelected and Position flags and call a virtual hook for subclasses.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.FullScreenImageGallery;
using RenvaRex.Core.ViewModels.Medias.Helpers;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Medias
{
    public class CoreMediaPickerViewModel<TParameters> : BaseViewModel
        where TParameters : MediaPickerOptions, new()
    {
        protected readonly IContextMenu _contextMenu;
        protected readonly IPlatformCameraService _cameraService;
        protected readonly IMediaPermissionsService _mediaPermissionsService;
        protected readonly ISelectedMediasViewModelComponent _selectedMediasViewModelComponent;
        protected readonly IAvailableMediasViewModelComponent _availableMediasViewModelComponent;
        protected readonly IPlatformActionsMediaPickerBuilder _platformActionsBuilder;
        protected readonly IMembershipLevelService _membershipLevelService;
        private CancellationTokenRegistration _destroyRegistration;
        /// <summary>
        /// Passes TimeSpan.Zero to the camera when Options carries no maximum duration.
        /// </summary>
        private TimeSpan MaxVideoDuration => Options.MaxDuration ?? TimeSpan.Zero;

        /// <summary>
        /// Counts only unvalidated items; it is re-raised after the initial selection and after
        /// each selection change.
        /// </summary>
        public bool ShowSelectedItems => _selectedMediasViewModelComponent.UnvalidatedItemsCount > 0;

        /// <summary>
        /// Allows photos when Options is null or gives no setting; CanAddVideo below follows the
        /// same rule for videos.
        /// </summary>
        public bool CanAddPhoto => ((MediaValidationOptions)Options)?.AllowImages ?? true;

        public bool CanAddVideo => ((MediaValidationOptions)Options)?.AllowVideos ?? true;

        public bool CanCaptureMedias => CanAddPhoto || CanAddVideo;

        public bool HasEnoughPermissions { get; private set; }

        public bool HasMedia => _availableMediasViewModelComponent.HasMedia;

        public string AlbumName => _availableMediasViewModelComponent.AlbumName;

        public PlatformMediaActionBanner PlatformBanner => _platformActionsBuilder.Banner;

        public IReadOnlyList<IListItem> AvailableMediaItems => _availableMediasViewModelComponent.Items;

        public IReadOnlyList<IListItem> SelectedMediaItems => _selectedMediasViewModelComponent.Items;

        public IMvxAsyncCommand TakePhotoCommand { get; }

        public IMvxAsyncCommand TakeVideoCommand { get; }

        public IMvxAsyncCommand PaginateCommand { get; }

        public IMvxAsyncCommand ChangeAlbumCommand { get; }

        public IMvxAsyncCommand<IListItem> AvailableItemSelectedCommand { get; }

        public IMvxAsyncCommand<IListItem> SelectedItemSelectCommand { get; }

        public IMvxAsyncCommand ContinueCommand { get; }

        /// <summary>
        /// Starts as a fresh TParameters so the getters above work before Prepare, which replaces
        /// it.
        /// </summary>
        protected TParameters Options = new();

        /// <summary>
        /// Holds the items that the last RefreshSelectedItems marked as selected, so the next
        /// refresh can clear their flags and re-render them.
        /// </summary>
        private List<IMediaPickerItem> _previousItemSelection = new();

        public CoreMediaPickerViewModel(ICoreServices coreServices,
                                        IContextMenu contextMenu,
                                        IPlatformCameraService cameraService,
                                        IMediaPermissionsService mediaPermissionsService,
                                        ISelectedMediasViewModelComponent selectedMediasViewModelComponent,
                                        IAvailableMediasViewModelComponent availableMediasViewModelComponent,
                                        IPlatformActionsMediaPickerBuilder platformActionsBuilder,
                                        IMembershipLevelService membershipLevelService) : base(coreServices)
        {
            _contextMenu = contextMenu;
            _cameraService = cameraService;
            _mediaPermissionsService = mediaPermissionsService;
            _selectedMediasViewModelComponent = selectedMediasViewModelComponent;
            _availableMediasViewModelComponent = availableMediasViewModelComponent;
            _platformActionsBuilder = platformActionsBuilder;
            _membershipLevelService = membershipLevelService;

            ContinueCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ContinueAsync));

            ChangeAlbumCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ChangeAlbumAsync));

            TakePhotoCommand = new FAMvxAsyncCommand(() => ExecuteProtected(TakePhotoAsync));

            TakeVideoCommand = new FAMvxAsyncCommand(() => ExecuteProtected(TakeVideoAsync));

            PaginateCommand = new FAMvxAsyncCommand(() => ExecuteProtected(_availableMediasViewModelComponent.PaginateAsync), null, true);

            AvailableItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(i => ExecuteProtected(() => AvailableItemSelectedAsync(i)));

            SelectedItemSelectCommand = new FAMvxAsyncCommand<IListItem>(i => ExecuteProtected(() => SelectedItemSelectedAsync(i)));
        }

        /// <summary>
        /// Null parameters become defaults. A MaxDuration that is null or not above zero seconds is
        /// replaced by the membership limit, so 0s or null takes the plan value while 30s is kept.
        /// </summary>
        public virtual void Prepare(TParameters parameters)
        {
            Options = parameters ?? new();
            ((MediaValidationOptions)Options).MaxDuration = Options.MaxDuration is not { TotalSeconds: > 0 }
                ? _membershipLevelService.FeatureParameters.MaxVideoDuration
                : Options.MaxDuration.Value;

            // Setup Media Ui components
            _selectedMediasViewModelComponent.Setup(Options);
            // BuildAvailableItem makes the available list look its items up through the selected
            // component.
            _availableMediasViewModelComponent.Setup(Options, BuildAvailableItem);
            // Runs after both components are set up because the builder receives them.
            _platformActionsBuilder.Setup(Options, _availableMediasViewModelComponent, _selectedMediasViewModelComponent);

            // Additional handling
            _selectedMediasViewModelComponent.OnSelectionChanged += SelectedMediasViewModelComponent_OnSelectionChanged;
            // Media created by the selected component is also pushed into the available list by
            // this handler.
            _selectedMediasViewModelComponent.OnNewMediaCreated += SelectedMediasViewModelComponent_OnNewMediaCreated;

            // Auto dispose
            _destroyRegistration = AliveToken.Register(() =>
            {
                _platformActionsBuilder?.Dispose();
                _availableMediasViewModelComponent?.Dispose();
            });
        }

        public override async Task Initialize()
        {
            // Order matters: permissions first, because the banner and HasEnoughPermissions depend
            // on them. Media loads before the initial selection, because that selection is mapped
            // to items through the available component. RefreshSelectedItems runs last to flag
            // what was selected.
            await ExecuteProtected(async () =>
            {
                await base.Initialize();

                await EnsurePermissions();
                await LoadMediasAsync();
                await LoadInitialSelection();

                await RefreshSelectedItems();

            });
        }

        protected async Task LoadInitialSelection()
        {
            // Each initial Media is turned into a list item by the available component before the
            // selected component takes the list.
            var items = (await GetInitalSelection()).Select(_availableMediasViewModelComponent.ItemFor).ToList();
            await _selectedMediasViewModelComponent.SetInitialAsync(items, AliveToken);
            await RaisePropertyChanged(nameof(ShowSelectedItems));
        }

        protected virtual Task ContinueAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Defaults to Options.CurrentMedias, or an empty list when that is null; subclasses may
        /// override it to load another selection.
        /// </summary>
        protected virtual Task<IEnumerable<Media>> GetInitalSelection()
        {
            return Task.FromResult(Options.CurrentMedias ?? new List<Media>());
        }

        /// <summary>
        /// Called after every selection change, once the flags are refreshed, with the unvalidated
        /// item count.
        /// </summary>
        protected virtual Task MediaSelectionChangedAsync(int unvalidatedItemsCount)
        {
            return Task.CompletedTask;
        }

        #region Async Handling

        /// <summary>
        /// Platform items are tested first, so an item implementing both interfaces runs its action
        /// instead of toggling. Other item types are ignored.
        /// </summary>
        private async Task AvailableItemSelectedAsync(IListItem listItem)
        {
            switch (listItem)
            {
                case IMediaPickerPlatformItem obj:
                    await obj.ActionAsync(AliveToken);
                    return;

                case IMediaPickerItem obj:
                    await ToogleSelectionAsync(obj);
                    return;
            }
        }

        private async Task SelectedItemSelectedAsync(IListItem listItem)
        {
            switch (listItem)
            {
                // This case must precede the general one, which would otherwise catch invalid
                // items and show the menu.
                case IMediaPickerItem { IsInvalid: true } obj:
                    await HandleInvalidAsync(obj);
                    break;

                case IMediaPickerItem obj:
                    await HandleMenuAsync(obj);
                    break;
            }
        }

        /// <summary>
        /// The menu is built lazily: Remove reuses the toggle, Edit appears only when CanEdit is
        /// set, and Cancel carries a null action.
        /// </summary>
        private IEnumerable<AsyncMenuItem> GetSelectedItemOptions(IMediaPickerItem mediaItem)
        {
            yield return AsyncMenuItem.From(Resources.Strings.Remove, () => ToogleSelectionAsync(mediaItem), true);

            if (mediaItem.CanEdit)
            {
                yield return AsyncMenuItem.From(Resources.Strings.Edit, () => EditAsync(mediaItem));
            }

            yield return AsyncMenuItem.From(Resources.Strings.Preview, () => PreviewAsync(mediaItem));

            yield return AsyncMenuItem.From(Resources.Strings.Cancel, null, false, true);
        }

        #endregion Async Handling

        #region Implementation

        private async Task HandleMenuAsync(IMediaPickerItem mediaItem)
        {
            var result = await _contextMenu.ShowAsync(string.Empty, GetSelectedItemOptions(mediaItem));

            // A null result means no option was picked, so nothing runs.
            if (result is null) return;

            await result.AsyncAction();
        }

        private async Task PreviewAsync(IMediaPickerItem mediaItem)
        {
            await CoreServices.NavigationService.Navigate<ImageViewerViewModel, Media>(mediaItem.Media);
        }

        private async Task HandleInvalidAsync(IMediaPickerItem mediaItem)
        {
            await _selectedMediasViewModelComponent.HandleInvalidAsync(mediaItem, AliveToken);
        }

        private async Task ToogleSelectionAsync(IMediaPickerItem mediaItem)
        {
            await _selectedMediasViewModelComponent.ToogleAsync(mediaItem, AliveToken);
        }

        private async Task EditAsync(IMediaPickerItem mediaItem)
        {
            await _selectedMediasViewModelComponent.EditAsync(mediaItem, AliveToken);
        }

        /// <summary>
        /// ShowSelectedItems and the flags are updated before the hook, so subclasses see the new
        /// state.
        /// </summary>
        private async Task SelectedMediasViewModelComponent_OnSelectionChanged(object sender, EventArgs e)
        {
            await RaisePropertyChanged(nameof(ShowSelectedItems));
            await RefreshSelectedItems();

            await MediaSelectionChangedAsync(_selectedMediasViewModelComponent.UnvalidatedItemsCount);
        }

        private async Task LoadMediasAsync()
        {
            // Platform items are rebuilt before loading so the grid starts with the current
            // platform actions.
            _availableMediasViewModelComponent.SetPlatformItems(_platformActionsBuilder.BuildItems().ToList());

            await _availableMediasViewModelComponent.InitializeAsync(AliveToken);

            await RaisePropertyChanged(nameof(AlbumName));
            await RaisePropertyChanged(nameof(HasMedia));
        }

        private async Task ChangeAlbumAsync()
        {
            _availableMediasViewModelComponent.SetPlatformItems(_platformActionsBuilder.BuildItems().ToList());

            // Switching albums also refreshes the selection flags, since the new album's items
            // must show which are chosen.
            await _availableMediasViewModelComponent.ChangeAlbumAsync(AliveToken);

            await RaisePropertyChanged(nameof(AlbumName));
            await RaisePropertyChanged(nameof(HasMedia));

            await RefreshSelectedItems();
        }

        private async Task TakeVideoAsync()
        {
            // Returns silently when camera permission is not granted.
            if (!await _mediaPermissionsService.CanUseCamera()) return;

            var video = await _cameraService.TakeVideoAsync(MaxVideoDuration, AliveToken);
            await NewMediaCaptured(video);
        }

        private async Task TakePhotoAsync()
        {
            if (!await _mediaPermissionsService.CanUseCamera()) return;

            var photo = await _cameraService.TakePhotoAsync(AliveToken);
            await NewMediaCaptured(photo);
        }

        private async Task NewMediaCaptured(Media media)
        {
            // A null result, such as an abandoned capture, is ignored. Otherwise the media is
            // added to the available list first, and the returned item is then selected.
            if (media == null) return;

            var item = await _availableMediasViewModelComponent.AddLocalAsync(media, AliveToken);
            await _selectedMediasViewModelComponent.AddAsync(item, AliveToken);
        }

        private async Task SelectedMediasViewModelComponent_OnNewMediaCreated(object sender, MediaCreationEventArgs e)
        {
            await _availableMediasViewModelComponent.AddLocalAsync(e.Item, AliveToken);
        }

        private IMediaPickerItem BuildAvailableItem(Media media)
        {
            // Search in the selected medias for any match as it is likely that if a previous selection search was
            // done then the item will be there
            return _selectedMediasViewModelComponent.ItemFor(media);
        }

        private async Task EnsurePermissions()
        {
            // After the permission request the builder is told, so its banner can change, and
            // PlatformBanner is re-raised.
            HasEnoughPermissions = await _mediaPermissionsService.EnsureLibraryReadPermissions(true);
            _platformActionsBuilder.PermissionsUpdated();
            await RaisePropertyChanged(nameof(PlatformBanner));
        }

        /// <summary>
        /// Clears the flags on the previous selection, then sets IsSelected and Position from 0 on
        /// the current one, and refreshes both sets. For example, previous [A,B] and current [B,C]
        /// clear A, put B at 0 and C at 1, and refresh A, B and C, with Union listing B only once.
        /// </summary>
        private async Task RefreshSelectedItems()
        {
            // Set all selectedItems to be IsSelected = true;
            var selectedItems = _selectedMediasViewModelComponent.Items.OfType<IMediaPickerItem>().ToList();

            _previousItemSelection.ForEach(c =>
            {
                c.IsSelected = false;
                c.Position = 0;
            });

            var position = 0;
            selectedItems.ForEach(c =>
            {
                c.IsSelected = true;
                c.Position = position++;
            });

            var itemsToRefresh = _previousItemSelection.Union(selectedItems).ToList();
            _previousItemSelection = selectedItems;

            await _availableMediasViewModelComponent.RefreshItemsAsync(itemsToRefresh, AliveToken);
        }

        /// <summary>
        /// Delegates to the selected component to collect the chosen media.
        /// </summary>
        protected async Task<IReadOnlyList<Media>> GetSelectedAsync()
        {
            return await _selectedMediasViewModelComponent.GetMedias();
        }

        #endregion Implementation
    }
}
