using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.Services.Imaging;

/// <summary>
/// Keeps one video playing at a time: a video that starts pauses the previous one. Autoplay
/// follows the user's video preference and the connection, and the mute state starts from the
/// feed sound preference.
/// </summary>
public class VideoPlaybackService : IVideoPlaybackService
{
    private readonly IPreferences _preferences;
    private readonly INetworking _networking;
    private readonly object _sync = new();
    private IVideoRemoteControl _currentPlaying;
    private IPlaybackStarter _currentStarter;
    private bool? _isMuted;

    public VideoPlaybackService(IPreferences preferences, INetworking networking)
    {
        _preferences = preferences;
        _networking = networking;
    }

    /// <summary>
    /// The registered service, for code that has none injected.
    /// </summary>
    public static IVideoPlaybackService Instance => Mvx.IoCProvider.Resolve<IVideoPlaybackService>();

    public bool IsMuted => _isMuted ??= _preferences.UserPreferences?.VideoSoundOnFeed?.Id != VideoSound.On;

    public bool CanAutoPlay()
    {
        var setting = _preferences.UserPreferences?.VideoAutoplay?.Id ?? VideoAutoplay.OnWifi;
        return setting switch
        {
            VideoAutoplay.Off => false,
            VideoAutoplay.OnWifi => _networking.IsInternetConnected && _networking.ConnectionType == ConnectionType.Wifi,
            _ => _networking.IsInternetConnected
        };
    }

    public bool ToogleIsMuted()
    {
        SetIsMuted(!IsMuted);
        return IsMuted;
    }

    public void SetIsMuted(bool isMuted)
    {
        _isMuted = isMuted;
    }

    /// <summary>
    /// Pauses whatever played before, unless it is the same video.
    /// </summary>
    public void SetCurrentPlaying(IVideoRemoteControl remoteControl)
    {
        IVideoRemoteControl previous;
        lock (_sync)
        {
            previous = _currentPlaying;
            _currentPlaying = remoteControl;
            // The starter that began this playback is now represented by the remote control.
            _currentStarter = null;
        }

        if (previous != null && previous != remoteControl && previous.VideoId != remoteControl?.VideoId)
        {
            previous.Pause(false);
        }
    }

    /// <summary>
    /// Starts the first loader that shows a video, when autoplay is allowed.
    /// </summary>
    public void AutoPlay(params IMediaLoader[] loaders)
    {
        var loader = loaders?.FirstOrDefault(l => l?.Image?.IsVideo == true);
        if (loader == null)
        {
            return;
        }

        AutoPlay(loader.Image.Id, loader.GetPlaybackStarter());
    }

    public void AutoPlay(string videoId, IPlaybackStarter playbackStarter)
    {
        if (playbackStarter == null || !CanAutoPlay())
        {
            return;
        }

        lock (_sync)
        {
            if (_currentPlaying != null && _currentPlaying.VideoId == videoId && IsPlaying(_currentPlaying))
            {
                return;
            }
        }

        StopCurrentVideo();
        lock (_sync)
        {
            _currentStarter = playbackStarter;
        }

        playbackStarter.StartPlaying(false);
    }

    public void StopCurrentVideo()
    {
        IVideoRemoteControl current;
        IPlaybackStarter starter;
        lock (_sync)
        {
            current = _currentPlaying;
            starter = _currentStarter;
            _currentPlaying = null;
            _currentStarter = null;
        }

        current?.Pause(false);
        starter?.Pause(false);
    }

    public Task StopCurrentVideoAsync()
    {
        StopCurrentVideo();
        return Task.CompletedTask;
    }

    private static bool IsPlaying(IVideoRemoteControl control)
    {
        return control.PlayerStatus is VideoPlayerStatus.UserPlaying or VideoPlayerStatus.AutoPlaying;
    }
}
