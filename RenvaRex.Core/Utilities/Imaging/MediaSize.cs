namespace RenvaRex.Core.Utilities.Imaging
{
    /// <summary>
    /// Pixel size of a photo or video. A size built from a producer is measured on first read of
    /// Width or Height, so reading a local file's size can wait until it is needed.
    /// </summary>
    public class MediaSize
    {
        private readonly object _lock = new object();
        private volatile Lazy<MediaSize> _producer;
        private int _width;
        private int _height;

        public MediaSize()
        {
        }

        public MediaSize(int width, int height)
        {
            _width = width;
            _height = height;
        }

        public MediaSize(Func<MediaSize> producer)
        {
            _producer = new Lazy<MediaSize>(producer);
        }

        public int Width
        {
            get
            {
                Resolve();
                return _width;
            }
            set
            {
                Resolve();
                _width = value;
            }
        }

        public int Height
        {
            get
            {
                Resolve();
                return _height;
            }
            set
            {
                Resolve();
                _height = value;
            }
        }

        /// <summary>
        /// Width divided by height; null while the height is unknown (0).
        /// </summary>
        public double? AspectRatio => Height == 0 ? null : (double)Width / Height;

        /// <summary>
        /// The height at the given width, keeping the aspect ratio; 0 when the width is unknown.
        /// </summary>
        public int GetScaledHeight(int width) => Width == 0 ? 0 : (int)Math.Round((double)Height * width / Width);

        /// <summary>
        /// The width at the given height, keeping the aspect ratio; 0 when the height is unknown.
        /// </summary>
        public int GetScaleWidth(int height) => Height == 0 ? 0 : (int)Math.Round((double)Width * height / Height);

        /// <summary>
        /// This size scaled down to at most maxWidth wide, keeping the aspect ratio; a narrower size
        /// is kept as it is. Stays unmeasured until read, like this one.
        /// </summary>
        public MediaSize FitOnWidth(int maxWidth) => new MediaSize(() =>
            Width <= maxWidth ? new MediaSize(Width, Height) : new MediaSize(maxWidth, GetScaledHeight(maxWidth)));

        private void Resolve()
        {
            if (_producer == null)
                return;

            lock (_lock)
            {
                if (_producer == null)
                    return;

                var size = _producer.Value;
                _width = size?.Width ?? 0;
                _height = size?.Height ?? 0;
                _producer = null;
            }
        }
    }
}
