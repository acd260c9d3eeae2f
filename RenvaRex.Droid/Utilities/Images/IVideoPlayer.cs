/*
 * Combines the video callbacks and playback starting with a method that sets the video.
 */
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Droid.Utilities.Images
{
    public interface IVideoPlayer : IVideoPlayerCallbacks, IPlaybackStarter
    {
        void SetVideo(VideoPlayerItem video);

    }
}
