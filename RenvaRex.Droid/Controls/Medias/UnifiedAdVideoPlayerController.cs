/*
 * Adapts Google Mobile Ads media content to a generic ad video controller base. It reports whether
 * the content has controllable video, attaches and detaches three playback handlers on the
 * content's video callbacks, and passes mute, play and pause on to the content's VideoController.
 * Each override does nothing when the media, or the object it needs from it, is null.
 */
using Android.Gms.Ads;

using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Droid.Utilities.Marketing.Helpers;

namespace RenvaRex.Droid.Controls.Medias
{
    public class UnifiedAdVideoPlayerController : BaseUnifiedAdVideoPlayerController<IMediaContent>
    {
        public UnifiedAdVideoPlayerController() { }

        protected override bool HasVideo(IMediaContent mediaContent)
        {
            // Both checks must pass; for example, HasVideoContent true with a null VideoController
            // returns false.
            return mediaContent?.HasVideoContent == true && mediaContent?.VideoController != null;
        }

        protected override void SubscribeToEvents(IMediaContent media)
        {
            // With null media or null callbacks no handler is attached, and playback events will
            // not reach this controller.
            NativeAdVideoCallbacks videoCallbacks = media?.GetVideoCallbacks();

            if (videoCallbacks != null)
            {
                videoCallbacks.VideoPlaybackEnded += VideoController_VideoPlaybackEnded;
                videoCallbacks.VideoPaused += VideoController_VideoPaused;
                videoCallbacks.VideoPlayed += VideoController_VideoPlayed;
            }
        }

        /// <summary>
        /// Pass the same media given to SubscribeToEvents so that the same handlers are detached.
        /// </summary>
        protected override void UnsubscribeToEvents(IMediaContent media)
        {
            NativeAdVideoCallbacks videoCallbacks = media?.GetVideoCallbacks();

            if (videoCallbacks != null)
            {
                videoCallbacks.VideoPlaybackEnded -= VideoController_VideoPlaybackEnded;
                videoCallbacks.VideoPaused -= VideoController_VideoPaused;
                videoCallbacks.VideoPlayed -= VideoController_VideoPlayed;
            }
        }

        protected override void SetMute(IMediaContent media, bool muted)
        {
            if (media != null)
            {
                // The muted flag is passed on as it is; true mutes and false unmutes.
                media.VideoController?.Mute(muted);
            }
        }

        protected override void InternalPlay(IMediaContent media)
        {
            if (media != null)
            {
                media.VideoController?.Play();
            }
        }

        protected override void InternalPause(IMediaContent media)
        {
            if (media != null)
            {
                media.VideoController?.Pause();
            }
        }
    }
}
