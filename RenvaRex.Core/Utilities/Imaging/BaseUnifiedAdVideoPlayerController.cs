/*
 * Drives one media item's video player at a time, keeping a status and raising OnUpdateControls
 * after each change. Subclasses supply the media-specific play, pause, mute and event
 * subscription, and the protected handlers let player events update the status. SetVideo sets the
 * media and status before any playback call. The mute flag is read from and written to the
 * resolved playback service, not stored in this controller.
 */
using MvvmCross;
using RenvaRex.Core.Services.Imaging;

namespace RenvaRex.Core.Utilities.Imaging;

public abstract class BaseUnifiedAdVideoPlayerController<TMedia> : IVideoRemoteControl, IPlaybackStarter
{
    public VideoPlayerStatus PlayerStatus { get; private set; }
    public string VideoId { get; private set;}
    public bool Muted => _videoPlaybackService.IsMuted;

    protected abstract void SetMute(TMedia media, bool muted);
    protected abstract void InternalPlay(TMedia media);
    protected abstract void InternalPause(TMedia media);
    protected abstract bool HasVideo(TMedia media);
    protected abstract void SubscribeToEvents(TMedia media);
    protected abstract void UnsubscribeToEvents(TMedia media);

    public event EventHandler<VideoStatusChangedEventArgs> PlayingStatusChanged;
    public event EventHandler<EventArgs> OnUpdateControls;

    private IVideoPlaybackService _videoPlaybackService;
    private TMedia _currentMediaContent;

    public BaseUnifiedAdVideoPlayerController()
	{
        _videoPlaybackService = Mvx.IoCProvider.Resolve<IVideoPlaybackService>();
	}
	
    public void TogglePlayback()
    {
        // From NoVideo nothing happens. A NewVideo status, whether freshly loaded or finished,
        // starts playback as a user request.
        if (PlayerStatus.IsPaused())
            StartPlaying(true);
        else if (PlayerStatus.IsPlaying())
            Pause(true);
        else if (PlayerStatus == VideoPlayerStatus.NewVideo)
            StartPlaying(true);
    }

    public void ToggleAudio()
    {
        // Flips the service's mute flag, then reapplies it to the current media so the player
        // matches.
        _videoPlaybackService.SetIsMuted(!_videoPlaybackService.IsMuted);
        SetMute(_currentMediaContent, Muted);
        TriggerUpdateControls();
    }

    public void Play(bool isUserRequest)
    {
        PlayerStatus = isUserRequest ? VideoPlayerStatus.UserPlaying : VideoPlayerStatus.AutoPlaying;
        // Mute is reapplied on every play so the media follows the service's current flag.
        SetMute(_currentMediaContent, Muted);
        InternalPlay(_currentMediaContent);
        TriggerUpdateControls();
    }

    public void Pause(bool isUserRequest)
    {
        PlayerStatus = isUserRequest ? VideoPlayerStatus.UserPaused : VideoPlayerStatus.AutoPaused;
        InternalPause(_currentMediaContent);
        TriggerUpdateControls();
    }

    public void SetVideo(TMedia mediaContent)
    {
        // Detaches from the previous media first so its events stop changing this controller's
        // status.
        UnsubscribeToEvents(_currentMediaContent);
        _currentMediaContent = mediaContent;
        PlayerStatus = VideoPlayerStatus.NoVideo;

        // Media without video leaves the status at NoVideo, so TogglePlayback ignores it.
        if (!HasVideo(mediaContent))
        {
            TriggerUpdateControls();
            return;
        }

        // Each media with video gets a new random id, so loading the same media again still yields
        // a different VideoId.
        VideoId = Guid.NewGuid().ToString();
        PlayerStatus = VideoPlayerStatus.NewVideo;
        SubscribeToEvents(mediaContent);
        TriggerUpdateControls();
    }

    public void StartPlaying(bool isUserRequest)
    {
        Play(isUserRequest);
    }

    protected void VideoController_VideoPlaybackEnded(object sender, EventArgs e)
    {
        // An ended video returns to NewVideo, so the next toggle replays it.
        PlayerStatus = VideoPlayerStatus.NewVideo;
        TriggerUpdateControls();
    }

    protected void VideoController_VideoPlayed(object sender, EventArgs e)
    {
        // Announces playback and registers this controller with the service as the one now
        // playing. The status becomes AutoPlaying even when the play was user-started.
        PlayingStatusChanged?.Invoke(this, new VideoStatusChangedEventArgs(PlaybackStatus.Playing, true));
        _videoPlaybackService.SetCurrentPlaying(this);
        PlayerStatus = VideoPlayerStatus.AutoPlaying;
        SetMute(_currentMediaContent, Muted);
        TriggerUpdateControls();
    }

    protected void VideoController_VideoPaused(object sender, EventArgs e)
    {
        PlayerStatus = VideoPlayerStatus.AutoPaused;
        TriggerUpdateControls();
    }

    private void TriggerUpdateControls() => OnUpdateControls?.Invoke(this, new EventArgs());
}
