/*
 * Albums come either from the navigation parameters or from the media library, and the view binds
 * to them. The album command closes the screen with a result. ViewDestroy cancels the awaiting
 * completion source if the view finishes before any result was set. Prepare must run before
 * Initialize for the parameters to take effect.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Utilities.Imaging;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Medias
{
    /// <summary>
    /// Lets the user pick one of the device's photo albums. Albums handed in are reused; otherwise
    /// they are read from the library, holding only the media kinds the picker allows. Picking an
    /// album returns it together with the album list, which the caller then owns and disposes.
    /// Closing without a pick returns null.
    /// </summary>
    public class MediaAlbumPickerViewModel : BaseViewModel, IMvxViewModel<MediaAlbumPickerViewModel.Parameters, MediaAlbumPickerViewModel.Result>
    {
        private readonly IMediaLibrary _mediaLibrary;
        /// <summary>
        /// Starts as an empty instance, so Initialize and CurrentAlbum work even when Prepare gets
        /// null. With this default, both media flags are false.
        /// </summary>
        private Parameters _parameters = new Parameters();
        private List<Album> _albums;

        public MediaAlbumPickerViewModel(ICoreServices coreServices, IMediaLibrary mediaLibrary) : base(coreServices)
        {
            _mediaLibrary = mediaLibrary;
            AlbumSelectedCommand = new FAMvxAsyncCommand<Album>(AlbumSelectedAsync);
            ViewName = "Albums";
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public List<Album> Albums
        {
            get => _albums;
            private set => SetProperty(ref _albums, value);
        }

        public Album CurrentAlbum => _parameters.CurrentAlbum;

        public IMvxAsyncCommand<Album> AlbumSelectedCommand { get; }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter ?? _parameters;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await ExecuteProtected(async () =>
            {
                // Handed-in albums are used only when the list is non-empty. A null or empty list
                // falls through to the library read, which is filtered by the two flags.
                Albums = _parameters.Albums?.Any() == true
                    ? _parameters.Albums
                    : await _mediaLibrary.GetAlbumsAsync(AliveToken, _parameters.CanAddPhoto, _parameters.CanAddVideo);
            });
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // This also skips tasks that were cancelled or faulted, because IsCompleted is true
            // for any finished task. A null source is skipped too.
            if (viewFinishing && CloseCompletionSource?.Task.IsCompleted == false)
            {
                CloseCompletionSource.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }

        private async Task AlbumSelectedAsync(Album album)
        {
            // A null album leaves the screen open.
            if (album == null)
                return;

            await NavigationService.Close(this, new Result { CurrentAlbum = album, Albums = Albums });
        }

        public class Parameters
        {
            public bool CanAddPhoto { get; set; }

            public bool CanAddVideo { get; set; }

            public Album CurrentAlbum { get; set; }

            public List<Album> Albums { get; set; }
        }

        public class Result
        {
            public Album CurrentAlbum { get; set; }

            public List<Album> Albums { get; set; }
        }
    }
}
