/*
 * Holds the media passed in at navigation. Prepare stores it through the property setter, so a
 * bound view is notified of the change.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.FullScreenImageGallery
{
    /// <summary>
    /// Shows one photo or video full screen.
    /// </summary>
    public class ImageViewerViewModel : BaseViewModel, IMvxViewModel<Media>
    {
        private Media _media;

        public ImageViewerViewModel(ICoreServices coreServices)
            : base(coreServices)
        {
        }

        public Media Media
        {
            get => _media;
            // The setter is private, so only Prepare replaces the media.
            private set => SetProperty(ref _media, value);
        }

        public void Prepare(Media parameter)
        {
            Media = parameter;
        }
    }
}
