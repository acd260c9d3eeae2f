/*
 * Connects a platform video surface to a pooled native player for one video and exposes playback
 * state, controls and events to the UI. A player wrapper is borrowed from the pool only while the
 * surface is in a window and a video with an Id is set. It is returned when the surface leaves the
 * window or the video Id changes. While borrowed, the wrapper's events are passed to the surface
 * and raised again as this object's events. Mute state and the currently playing video are held by
 * the playback service, so each start copies the service's mute value onto the wrapper.
 */
using System;
using RenvaRex.Core.Services.Imaging;

namespace RenvaRex.Core.Utilities.Imaging;

public class BaseVideoPlayer<TNativeVideo, TNativePlayer> : IVideoPlayerCallbacks, IVideoInfo, IPlaybackStarter
    where TNativeVideo : class, INativeVideo
    where TNativePlayer : INativePlayer<TNativeVideo>, new()
{
    IPlayerPool<TNativeVideo, TNativePlayer> _playerPool;
    INativeSurface<TNativeVideo, TNativePlayer> _nativeSurface;
    IVideoPlaybackService _videoPlaybackService;

    /// <summary>
    /// Static, so one pool is shared by every instance of the same closed generic type; the
    /// two-argument constructor uses it.
    /// </summary>
    public static IPlayerPool<TNativeVideo, TNativePlayer> SharedPlayerPool = new PlayerPool<TNativeVideo, TNativePlayer>();

    /// <summary>
    /// Null until a video with an Id is set while the surface is attached; the state properties
    /// below fall back to fixed defaults while it is null.
    /// </summary>
    PlayerWrapper<TNativeVideo, TNativePlayer>? _nativePlayerWrapper;
    /// <summary>
    /// Set when StartPlaying finds no wrapper, so the next SetVideo starts playback; Pause and a
    /// successful start clear it.
    /// </summary>
    bool _hasPendingStartPlay = false;

    public MediaDuration Duration { get; private set; }

    public TimeSpan CurrentTime => _nativePlayerWrapper?.CurrentTime ?? TimeSpan.Zero;

    public VideoPlayerStatus PlayerStatus => _nativePlayerWrapper?.PlayerStatus ?? VideoPlayerStatus.NoVideo;

    public bool Muted => _nativePlayerWrapper?.Muted ?? true;

    public bool IsLoading => _nativePlayerWrapper?.IsLoading ?? false;

    public bool IsPlaying => _nativePlayerWrapper?.IsPlaying ?? false;

    public bool AllowInfiniteLoop { get; set; } = false;
    public TNativeVideo NativeVideo { get; private set; }

    public event EventHandler<VideoStatusChangedEventArgs>? PlayingStatusChanged;
    public event EventHandler<VideoTimeChangedEventArgs>? CurrentTimeChanged;
    public event EventHandler<EventArgs>? OnUpdateControls;
    public event EventHandler<EventArgs>? OnLoadingChanged;
    public event EventHandler<VideoReadyEventArgs>? OnVideoIsReadyChanged;
    public event EventHandler<EventArgs>? OnNativeVideoChanged;

    public BaseVideoPlayer(IVideoPlaybackService videoPlaybackService, INativeSurface<TNativeVideo, TNativePlayer> nativeSurface, IPlayerPool<TNativeVideo, TNativePlayer>  pool) : base()
    {
        _playerPool = pool;

        _nativeSurface = nativeSurface;
        // The player follows the surface's window lifetime: attaching acquires a wrapper, and
        // detaching releases it back to the pool.
        _nativeSurface.OnAddedToWindow += NativeSurface_OnAddedToWindow;
        _nativeSurface.OnRemovedFromWindow += NativeSurface_OnRemovedFromWindow;
        _videoPlaybackService = videoPlaybackService;
    }

    public BaseVideoPlayer(IVideoPlaybackService videoPlaybackService, INativeSurface<TNativeVideo, TNativePlayer> nativeSurface) : this(videoPlaybackService, nativeSurface, SharedPlayerPool)
    {
        
    }

    void NativeSurface_OnRemovedFromWindow(object? sender, EventArgs e)
    {
        RemoveNativePlayer();
    }

    void NativeSurface_OnAddedToWindow(object? sender, EventArgs e)
    {
        EnsurePlayerInitialized();
    }

    void ClearPlayerIfDisposed()
    {
        // A disposed wrapper is dropped without unsubscribing or releasing it, so the next step
        // fetches a fresh one from the pool.
        if (_nativePlayerWrapper?.IsDisposed ?? false)
            _nativePlayerWrapper = null;
    }
    
    void EnsurePlayerInitialized()
    {
        ClearPlayerIfDisposed();
        
        // With no video or no Id there is nothing to fetch, because the pool is keyed by Id.
        if (NativeVideo?.Id == null)
            return;

        if (_nativePlayerWrapper == null)
        {
            _nativePlayerWrapper = _playerPool.GetPlayerForVideo(NativeVideo.Id);

            _nativeSurface.ConnectToPlayer(_nativePlayerWrapper.NativePlayer);
            _nativePlayerWrapper.OnCurrentTimeChanged += NativePlayer_OnCurrentTimeChanged;
            _nativePlayerWrapper.OnPlaybackStatusChanged += NativePlayer_OnPlaybackStatusChanged;
            _nativePlayerWrapper.OnAudioStatusChanged += NativePlayerWrapper_OnAudioStatusChanged;
            _nativePlayerWrapper.OnLoadingChanged += NativePlayerWrapper_OnLoadingChanged;
            _nativePlayerWrapper.OnVideoIsReadyChanged += NativePlayerWrapper_OnVideoIsReadyChanged;
            _nativePlayerWrapper.OnFirstFrameRendered += NativePlayerWrapper_OnFirstFrameRendered;

            // The pool may hand back a wrapper that already holds an equal video; then only the
            // metadata is refreshed, so the video is not loaded again.
            if (!NativeVideo.Equals(_nativePlayerWrapper.Video))
            {
	            _nativePlayerWrapper.SetVideo(NativeVideo, _videoPlaybackService.CanAutoPlay());
            }
            else
            {
                _nativePlayerWrapper.UpdateVideoMetadata(NativeVideo);
            }

            _nativePlayerWrapper.SetMaxResolution(NativeVideo?.MaxResolution ?? default);
            _nativePlayerWrapper.SetIsMuted(_videoPlaybackService.IsMuted);
            
            // Readiness reached before these handlers were attached raises no event here, so the
            // surface is told directly.
            if(_nativePlayerWrapper.IsVideoReady)
                _nativeSurface.VideoIsReady();
        }
    }

    void NativePlayerWrapper_OnFirstFrameRendered(object? sender, EventArgs e)
    {
        _nativeSurface.FirstFrameWasRendered();
    }

    void RemoveNativePlayer()
    {
        if (_nativePlayerWrapper != null)
        {
            _nativeSurface.VideoWasRemoved();
            
            // Handlers are detached before release so that a wrapper the pool hands to another
            // player no longer raises events into this one.
            _nativePlayerWrapper.OnCurrentTimeChanged -= NativePlayer_OnCurrentTimeChanged;
            _nativePlayerWrapper.OnPlaybackStatusChanged -= NativePlayer_OnPlaybackStatusChanged;
            _nativePlayerWrapper.OnAudioStatusChanged -= NativePlayerWrapper_OnAudioStatusChanged;
            _nativePlayerWrapper.OnLoadingChanged -= NativePlayerWrapper_OnLoadingChanged;
            _nativePlayerWrapper.OnVideoIsReadyChanged -= NativePlayerWrapper_OnVideoIsReadyChanged;
            _nativePlayerWrapper.OnFirstFrameRendered -= NativePlayerWrapper_OnFirstFrameRendered;
            
            _playerPool.ReleasePlayer(_nativePlayerWrapper);
            _nativePlayerWrapper = null;
        }
    }

    void NativePlayerWrapper_OnVideoIsReadyChanged(object? sender, VideoReadyEventArgs e)
    {
        if(e.IsVideoReady)
            _nativeSurface.VideoIsReady();
        else
            _nativeSurface.VideoWasRemoved();

        OnVideoIsReadyChanged?.Invoke(this, e);
    }

    void NativePlayerWrapper_OnLoadingChanged(object? sender, EventArgs e)
    {
        // Passes the wrapper's sender through unchanged, unlike the other events, which name this
        // player as sender.
        OnLoadingChanged?.Invoke(sender, e);
    }

    void NativePlayerWrapper_OnAudioStatusChanged(object? sender, EventArgs e)
    {
        TriggerUpdateControls();
    }

    public void SetVideo(TNativeVideo? video)
    {
        // The same Id keeps the current wrapper, so setting an updated object for the same video
        // does not reload it; a new Id or null releases the wrapper first.
        if (video == null || NativeVideo?.Id != video.Id)
            RemoveNativePlayer();

        NativeVideo = video;

        var duration = video?.Duration;
        if (duration != null)
            SetDuration(duration);
            
        EnsurePlayerInitialized();
        
        TriggerTimeChanged();
        TriggerUpdateControls();
        OnNativeVideoChanged?.Invoke(this, null);

        // Completes a StartPlaying call made while no wrapper could be obtained.
        if (_hasPendingStartPlay)
            StartPlaying(false);
    }

    public void ToggleAudio()
    {
        // With no wrapper, the null-conditional call skips its whole argument, so the service's
        // mute state is not toggled either.
        _nativePlayerWrapper?.SetIsMuted(_videoPlaybackService.ToogleIsMuted());
        TriggerUpdateControls();
    }

    public void TogglePlayback()
    {
        if (PlayerStatus.IsPaused())
        {
            StartPlaying(true);
        }
        else if (PlayerStatus.IsPlaying())
        {
            Pause(true);
        }
        else if (PlayerStatus == VideoPlayerStatus.NewVideo)
        {
            // A video that has not been played yet starts from the beginning.
            SeekTo(0);
            StartPlaying(true);
        }
    }

    public void Pause(bool isUserRequest)
    {
	    _hasPendingStartPlay = false;
        _nativePlayerWrapper?.Pause(isUserRequest);
    }

    public void SetDuration(MediaDuration time)
    {
        Duration = time;
    }

    public void SeekTo(float progress)
    {
	    // progress is a fraction of the duration: 0.25 of a 40-second video seeks to 10 seconds.
	    _nativePlayerWrapper?.Seek(Duration.InSeconds * progress);
    }

    public void StartPlaying(bool isUserRequest)
    {
        EnsurePlayerInitialized();

        // Still null when no video with an Id is set; the start is then deferred until SetVideo.
        if (_nativePlayerWrapper == null)
        {
	        _hasPendingStartPlay = true;
            return;
        }
        else
	        _hasPendingStartPlay = false;
        
        // The surface, loop flag and mute state are set, and the service is told this wrapper is
        // current, before Playing is announced and Play is called.
        _nativeSurface.SetAsCurrentSurface();
        _nativePlayerWrapper.AllowInfiniteLoop = AllowInfiniteLoop;
        _nativePlayerWrapper.SetIsMuted(_videoPlaybackService.IsMuted);
        _videoPlaybackService.SetCurrentPlaying(_nativePlayerWrapper);
        TriggerPlayingStatusChanged(PlaybackStatus.Playing, isUserRequest);
        _nativePlayerWrapper.Play(isUserRequest);
        TriggerTimeChanged();
        TriggerUpdateControls();
    }

    void NativePlayer_OnPlaybackStatusChanged(object? sender, EventArgs e)
    {
        TriggerTimeChanged();
        TriggerUpdateControls();
    }
    
    void NativePlayer_OnCurrentTimeChanged(object? sender, EventArgs e)
    {
        TriggerTimeChanged();
    }

    void TriggerPlayingStatusChanged(PlaybackStatus status, bool isUserRequest) =>
        PlayingStatusChanged?.Invoke(this, new VideoStatusChangedEventArgs(status, isUserRequest));

    void TriggerUpdateControls() => OnUpdateControls?.Invoke(this, new EventArgs());
    
    /// <summary>
    /// Protected so derived players can push time updates; reports zero time when there is no
    /// wrapper.
    /// </summary>
    protected void TriggerTimeChanged() => CurrentTimeChanged?.Invoke(this, new VideoTimeChangedEventArgs(CurrentTime, Duration));
}
