/*
 * Holds mute state and the current video. ToogleIsMuted returns a bool, while SetIsMuted sets the
 * state directly. AutoPlay takes either loaders or an id with a starter, and stopping has both a
 * synchronous and an awaitable form.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.Services.Imaging;

public interface IVideoPlaybackService
{
    bool IsMuted { get; }

    bool CanAutoPlay();

    bool ToogleIsMuted();

    void SetIsMuted(bool isMuted);

    void SetCurrentPlaying(IVideoRemoteControl remoteControl);

    void AutoPlay(params IMediaLoader[] loaders);

    void AutoPlay(string videoId, IPlaybackStarter playbackStarter);

    void StopCurrentVideo();

    Task StopCurrentVideoAsync();
}
