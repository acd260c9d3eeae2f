/*
 * Concrete picker that returns the chosen media list as its navigation result. Continuing closes
 * the screen with the selected media. When only one media may be picked, the first selection
 * continues straight away. If the view is destroyed while finishing, a pending
 * CloseCompletionSource is cancelled.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.Medias.Helpers;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Medias
{
    public class MediaSelectorViewModel : CoreMediaPickerViewModel<MediaPickerOptions>, IMvxViewModel<MediaPickerOptions, IReadOnlyList<Media>>
    {
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public MediaSelectorViewModel(ICoreServices coreServices,
                             IContextMenu contextMenu,
                             IPlatformCameraService cameraService,
                             IMediaPermissionsService mediaPermissionsService,
                             ISelectedMediasViewModelComponent selectedMediasViewModelComponent,
                             IAvailableMediasViewModelComponent availableMediasViewModelComponent,
                             IPlatformActionsMediaPickerBuilder platformActionsBuilder,
                             IMembershipLevelService membershipLevelService) : base(coreServices,
                                                                                       contextMenu,
                                                                                       cameraService,
                                                                                       mediaPermissionsService,
                                                                                       selectedMediasViewModelComponent,
                                                                                       availableMediasViewModelComponent,
                                                                                       platformActionsBuilder,
                                                                                       membershipLevelService)
        {
        }

        public override void Prepare(MediaPickerOptions parameters)
        {
            base.Prepare(parameters);
        }

        #region overrides

        /// <summary>
        /// Auto-continue happens only in single-pick mode with exactly one unvalidated item. With
        /// MaxMedias 1 a single tap closes the screen, while with MaxMedias 3 the user must press
        /// continue.
        /// </summary>
        protected override async Task MediaSelectionChangedAsync(int unverifiedCount)
        {
            if (Options.MaxMedias != 1) return;
            if (unverifiedCount != 1) return;

            // If there is only 1 selection allow Click to be the same as continue
            await ContinueAsync();
        }

        protected override async Task ContinueAsync()
        {
            // Retrieve verified items
            var mediaItems = await GetSelectedAsync();
            // A null result keeps the picker open instead of closing with nothing.
            if (mediaItems == null) return;

            // The media list becomes the result of this view model's navigation.
            await NavigationService.Close(this, mediaItems);
        }

        #endregion overrides

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Cancels only when the view is finishing and the task is still pending, so a caller
            // awaiting it sees cancellation when the screen goes away without a result.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled();

            base.ViewDestroy(viewFinishing);
        }
    }
}
