/*
 * Subclasses the Google Mobile Ads video lifecycle callbacks: each of the three overrides raises
 * its matching event with this object as sender and empty arguments, and does nothing when no
 * handler is attached.
 */
using System;
using Android.Gms.Ads;

namespace RenvaRex.Droid.Utilities.Marketing.Helpers
{
    /// <summary>
    /// Passes the playback callbacks of a native ad's video on as events.
    /// </summary>
    public class NativeAdVideoCallbacks : VideoController.VideoLifecycleCallbacks
    {
        public event EventHandler VideoPlayed;
        public event EventHandler VideoPaused;
        public event EventHandler VideoPlaybackEnded;

        public override void OnVideoPlay()
        {
            VideoPlayed?.Invoke(this, EventArgs.Empty);
        }

        public override void OnVideoPause()
        {
            VideoPaused?.Invoke(this, EventArgs.Empty);
        }

        public override void OnVideoEnd()
        {
            VideoPlaybackEnded?.Invoke(this, EventArgs.Empty);
        }
    }
}
