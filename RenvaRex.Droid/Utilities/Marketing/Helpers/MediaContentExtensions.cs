using Android.Gms.Ads;

namespace RenvaRex.Droid.Utilities.Marketing.Helpers
{
    public static class MediaContentExtensions
    {
        /// <summary>
        /// The callbacks set on the media's video controller, set there on the first call, so every
        /// call for one media gives the same object. Null when the media has no video controller.
        /// </summary>
        public static NativeAdVideoCallbacks GetVideoCallbacks(this IMediaContent media)
        {
            var controller = media?.VideoController;
            if (controller == null)
            {
                return null;
            }

            if (controller.GetVideoLifecycleCallbacks() is not NativeAdVideoCallbacks callbacks)
            {
                callbacks = new NativeAdVideoCallbacks();
                controller.SetVideoLifecycleCallbacks(callbacks);
            }
            return callbacks;
        }
    }
}
