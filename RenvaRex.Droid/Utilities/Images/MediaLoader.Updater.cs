namespace RenvaRex.Droid.Utilities.Images
{
    public partial class MediaLoader
    {
        /// <summary>
        /// Changes the placeholders of a loader; each change shows the loader's media again with the
        /// new placeholder.
        /// </summary>
        public class Updater
        {
            private readonly MediaLoader _loader;

            public Updater(MediaLoader loader)
            {
                _loader = loader;
            }

            public Updater SetNoImagePlaceholder(int drawableId)
            {
                _loader._noImagePlaceholder = drawableId;
                _loader.Show();
                return this;
            }

            public Updater SetErrImagePlaceholder(int drawableId)
            {
                _loader._errImagePlaceholder = drawableId;
                _loader.Show();
                return this;
            }
        }
    }
}
