using Android.Widget;
using Bumptech.Glide;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Droid.Utilities.Images
{
    /// <summary>
    /// Shows a media item, or an image address, in an image view through Glide. A published image
    /// is asked for in the size that fits the container width (the screen width when none is set);
    /// a local media shows its file. The no-image placeholder shows while loading and when there is
    /// nothing to show, the error placeholder (else the no-image one) when the load fails, and the
    /// video view, when set, shows for videos only.
    /// </summary>
    public partial class MediaLoader
    {
        private static readonly LazyResolve<IMediaSizeService> MediaSizeService = new LazyResolve<IMediaSizeService>();

        private ImageView _imageView;
        private IVideoDisplayer _videoView;
        private int? _containerWidth;
        private int _noImagePlaceholder;
        private int _errImagePlaceholder;
        private Media _image;
        private string _imageUrl;

        private MediaLoader()
        {
        }

        public Media Image
        {
            get => _image;
            set
            {
                _image = value;
                _imageUrl = null;
                Show();
            }
        }

        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                _image = null;
                Show();
            }
        }

        /// <summary>
        /// Stops a load in progress and empties the image view.
        /// </summary>
        public void Clear()
        {
            Glide.With(_imageView.Context).Clear(_imageView);
            _imageView.SetImageDrawable(null);
        }

        private void Show()
        {
            _videoView?.SetVisibility(_image?.IsVideo == true);

            var url = _image == null ? _imageUrl : UrlFor(_image);
            if (string.IsNullOrEmpty(url))
            {
                Glide.With(_imageView.Context).Clear(_imageView);
                if (_noImagePlaceholder != 0)
                {
                    _imageView.SetImageResource(_noImagePlaceholder);
                }
                else
                {
                    _imageView.SetImageDrawable(null);
                }
                return;
            }

            var request = Glide.With(_imageView.Context).Load(url);
            if (_noImagePlaceholder != 0)
            {
                request = request.Placeholder(_noImagePlaceholder);
            }
            var errorPlaceholder = _errImagePlaceholder != 0 ? _errImagePlaceholder : _noImagePlaceholder;
            if (errorPlaceholder != 0)
            {
                request = request.Error(errorPlaceholder);
            }
            request.Into(_imageView);
        }

        private string UrlFor(Media media)
        {
            if (!string.IsNullOrEmpty(media.LocalImageItem?.IdOrPath))
            {
                return media.LocalImageItem.IdOrPath;
            }

            var width = _containerWidth ?? _imageView.Resources.DisplayMetrics.WidthPixels;
            return MediaSizeService.Value.GetImageUrl(media, true, width).Url;
        }
    }
}
