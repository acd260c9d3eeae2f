using Android.Widget;

namespace RenvaRex.Droid.Utilities.Images
{
    public partial class MediaLoader
    {
        /// <summary>
        /// Sets up a loader: the image view is required, the rest is optional.
        /// </summary>
        public class Builder
        {
            private readonly MediaLoader _loader = new MediaLoader();

            public Builder SetImageView(ImageView imageView)
            {
                _loader._imageView = imageView;
                return this;
            }

            /// <summary>
            /// Shown for video media, hidden otherwise.
            /// </summary>
            public Builder SetVideoView(IVideoDisplayer videoView)
            {
                _loader._videoView = videoView;
                return this;
            }

            /// <summary>
            /// The width in pixels that the image size is chosen for.
            /// </summary>
            public Builder SetContainerWidth(int containerWidth)
            {
                _loader._containerWidth = containerWidth;
                return this;
            }

            public Builder SetNoImagePlaceholder(int drawableId)
            {
                _loader._noImagePlaceholder = drawableId;
                return this;
            }

            public MediaLoader Create()
            {
                return _loader;
            }
        }
    }
}
