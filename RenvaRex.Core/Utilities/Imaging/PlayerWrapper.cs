/*
 * Wraps a native player with the state the app tracks: status, loading, readiness, loop count and
 * resume position. SetVideo only marks a video as pending. Play, Seek or autoplay then ask the
 * resource manager for a slot and load the video into the native player, so a player that was
 * stopped can load it again later. Native events become wrapper events, end-of-video detection,
 * looping up to MAX_AUTOPLAY_LOOPS, and resume times in a cache shared across wrappers of the same
 * type arguments. Interruptions report the watched span to the marketing tracker, at most once per
 * 200 ms.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Core.Utilities.Imaging
{
    public class PlayerWrapper<TNativeVideo, TNativePlayer> : IVideoRemoteControl, IDisposable
        where TNativeVideo : class, INativeVideo
        where TNativePlayer : INativePlayer<TNativeVideo>
    {
        private const int MAX_AUTOPLAY_LOOPS = 10;
        /// <summary>
        /// Static per closed generic type, so all wrappers built with the one-argument constructor
        /// share one player cap.
        /// </summary>
        public static IPlayerResourceManager<TNativeVideo, TNativePlayer> SharedResourceManager = new PlayerResourceManager<TNativeVideo, TNativePlayer>();
        /// <summary>
        /// Position relative to the video's start offset: a native 12s with a 10s offset reads as
        /// 2s.
        /// </summary>
        public TimeSpan CurrentTime => NativePlayer.CurrentTime - ((Video as INativeVideo)?.StartTimeOffset ?? TimeSpan.Zero);
        private static PlayerStartTimeCache _startTimeCache = new PlayerStartTimeCache();

        private IPlayerResourceManager<TNativeVideo, TNativePlayer> _resourceManager;
        /// <summary>
        /// Waits within this long of StartTime, or of the first waiting signal, are not shown as
        /// loading.
        /// </summary>
        private TimeSpan LoadingDeadzone = TimeSpan.FromSeconds(1);
        private int _loopCount;
        private bool _isLoading;
        private bool _pendingToSetVideoOnNativePlayer = false;
        private DateTime? _lastEventSent;
        private DateTime? _lastStartWaitingTime;
        private bool _isVideoReady;
        private MediaTracking _videoTrackingData;

        public event EventHandler<EventArgs> OnPlaybackStatusChanged;
        /// <summary>
        /// Subscriptions go straight to the native player, so handlers get its sender, not this
        /// wrapper.
        /// </summary>
        public event EventHandler<EventArgs> OnCurrentTimeChanged { add => NativePlayer.OnCurrentTimeChanged += value; remove => NativePlayer.OnCurrentTimeChanged -= value; }

        public event EventHandler<EventArgs> OnLoadingChanged;
        public event EventHandler<EventArgs> OnAudioStatusChanged;
        public event EventHandler<VideoReadyEventArgs> OnVideoIsReadyChanged;
        public event EventHandler<EventArgs> OnFirstFrameRendered;
        public event EventHandler<EventArgs> OnWillConnectToSurface;

        public TimeSpan StartTime { get; private set; }
        public TNativePlayer NativePlayer { get; }
        public TNativeVideo Video { get; private set; }
        public int LoopCount => _loopCount;
        public bool IsPlaying => PlayerStatus.IsPlaying();

        private readonly Lazy<IMarketingTracker> _marketingTracker;
        private readonly Lazy<ITDateTime> _tDateTime;

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    OnLoadingChanged?.Invoke(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// The event fires on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsVideoReady
        {
            get => _isVideoReady;
            private set
            {
                _isVideoReady = value;
                OnVideoIsReadyChanged?.Invoke(this, new VideoReadyEventArgs(value));
            }
        }

        public VideoPlayerStatus PlayerStatus { get; private set; }
        public int UsageCount { get; set; }
        public bool Muted => NativePlayer.Muted;

        public bool AllowInfiniteLoop { get; set; } = false;

        public bool IsDisposed { get; private set; }

        public string VideoId => (Video as INativeVideo)?.Id;

        public PlayerWrapper(TNativePlayer nativePlayer) : this(nativePlayer, SharedResourceManager, null, null)
        {
        }

        public PlayerWrapper(TNativePlayer nativePlayer, IPlayerResourceManager<TNativeVideo, TNativePlayer> resourceManager, IMarketingTracker marketingTracker = null, ITDateTime tDateTime = null)
        {
            // Services passed in are used as given; otherwise LazyResolve instances supply them.
            _tDateTime = tDateTime == null ? new LazyResolve<ITDateTime>() : new Lazy<ITDateTime>(() => { return tDateTime; });
            _marketingTracker = marketingTracker == null ? new LazyResolve<IMarketingTracker>() : new Lazy<IMarketingTracker>(() => { return marketingTracker; });

            _resourceManager = resourceManager;

            StartTime = TimeSpan.FromSeconds(0);
            NativePlayer = nativePlayer;
            nativePlayer.OnVideoIsReady += NativePlayer_OnVideoIsReady;
            nativePlayer.OnFirstFrameRendered += NativePlayer_OnFirstFrameRendered;
            nativePlayer.OnWaitingChanged += NativePlayer_OnWaitingChanged;
            nativePlayer.OnCurrentTimeChanged += NativePlayer_OnCurrentTimeChanged;
            nativePlayer.OnAudioStatusChanged += NativePlayer_OnAudioStatusChanged;
            NativePlayer.OnResourceIsFull += NativePlayer_OnResourceIsFull;
        }

        void NativePlayer_OnFirstFrameRendered(object sender, EventArgs e)
        {
            OnFirstFrameRendered?.Invoke(sender, e);
        }

        void NativePlayer_OnAudioStatusChanged(object sender, EventArgs e)
        {
            OnAudioStatusChanged?.Invoke(sender, EventArgs.Empty);
        }

        void NativePlayer_OnCurrentTimeChanged(object sender, EventArgs e)
        {
            // Without a known duration, no position is cached and the end of the video is not
            // detected.
            var video = (INativeVideo)Video;
            if (video?.Duration?.AsTimeSpan == null)
                return;

            // Saves the relative position on each tick, so a later load or Play of the same id
            // resumes there.
            _startTimeCache.SaveTime(Video.Id, Video.StartTimeOffset, CurrentTime);
            if (CurrentTime >= Video.Duration.AsTimeSpan.Value)
                NativePlayer_OnVideoEnded(sender, e);
        }

        private void NativePlayer_OnWaitingChanged(Object sender, EventArgs e)
        {
            if (!IsPlaying)
            {
                _lastStartWaitingTime = null;
                IsLoading = false;
                return;
            }

            // Internally Android's player is buffering after we request the pause function. This will
            // reset the wait state.
            if (!NativePlayer.IsWaitingToPlay)
            {
                _lastStartWaitingTime = null;
                IsLoading = false;
                return;
            }

            // Loading shows once playback is a second past StartTime, or when a wait lasts a
            // second: with StartTime 0 and position 0.4s, the first wait only records the time,
            // and a wait event a second later sets loading.
            var now = _tDateTime.Value.Now;

            // Ignore waiting events triggered when video start at a certain point.
            if (StartTime + LoadingDeadzone <= CurrentTime)
                IsLoading = true;
            else if (_lastStartWaitingTime + LoadingDeadzone <= now)
                IsLoading = true;

            // Only the first wait of a stretch is stored; the early returns above clear it.
            if (_lastStartWaitingTime == null)
                _lastStartWaitingTime = now;
        }

        public virtual void Play(bool isUserRequest)
        {
            _lastStartWaitingTime = null;
            UpdateVideoOnNativePlayer();

            // Only a start from a non-playing state jumps to the cached resume point, so repeated
            // Play calls do not seek.
            if (!PlayerStatus.IsPlaying())
                AdjustStartTime();

            // Status changes even when the video has no content, but then the native player is not
            // started.
            PlayerStatus = isUserRequest ? VideoPlayerStatus.UserPlaying : VideoPlayerStatus.PagePlaying;
            if ((Video as INativeVideo)?.ContainsVideo != true)
                return;

            NativePlayer.Play();
            TriggerPlaybackStatusChanged();
        }


        public void Pause(bool isUserRequest)
        {
            if (!IsPlaying)
                return;

            var playerWasUserPlaying = PlayerStatus == VideoPlayerStatus.UserPlaying;
            // A user pause gives UserPaused; another pause of a UserPlaying player gives
            // AutoPaused; otherwise ScrollPaused.
            PlayerStatus = isUserRequest ? VideoPlayerStatus.UserPaused : playerWasUserPlaying ? VideoPlayerStatus.AutoPaused : VideoPlayerStatus.ScrollPaused;
            NativePlayer.Pause();
            TriggerPlaybackStatusChanged();
            // Reported after the native pause, so the span ends at the paused position.
            TriggerPlaybackInterrupted();
            _loopCount = 0;
        }

        public virtual void Seek(double seconds)
        {
            UpdateVideoOnNativePlayer();
            // The span before the jump is reported only while playing; StartTime then moves to the
            // target, so the next span starts there.
            if (IsPlaying)
                TriggerPlaybackInterrupted();

            NativePlayerSeekWithOffset(seconds);
            StartTime = TimeSpan.FromSeconds(seconds);
        }

        private void NativePlayerSeekWithOffset(double seconds)
        {
            // Callers pass seconds relative to the offset, and the native player gets absolute
            // seconds.
            NativePlayer.Seek(seconds + Video.StartTimeOffset.TotalSeconds);
        }

        public void SetIsMuted(bool isMuted)
        {
            NativePlayer.SetIsMuted(isMuted);
        }

        public void SetMaxResolution(MediaSize maxResolution)
        {
            NativePlayer.SetMaxResolution(maxResolution);
        }

        public void UpdateVideoMetadata(TNativeVideo videoPackage)
        {
            // Writes into the current Video, so a video must already be set.
            Video.Duration = videoPackage.Duration;
            Video.StartTimeOffset = videoPackage.StartTimeOffset;
        }

        public void SetVideo(TNativeVideo videoPackage, bool canAutoPlay = false)
        {
            _loopCount = 0;
            // The same instance is ignored, but only after the loop count has been reset.
            if (videoPackage == Video)
                return;

            _videoTrackingData = (videoPackage as INativeVideo)?.Tracking;
            NativePlayer.ClearCurrentVideo();
            IsVideoReady = false;
            Video = videoPackage;
            if ((videoPackage as INativeVideo)?.ContainsVideo != true)
            {
                PlayerStatus = VideoPlayerStatus.NoVideo;
                // A video with no content gives up its slot at once.
                _resourceManager.ReleaseResource(this);
                return;
            }

            // Loading waits for Play or Seek unless canAutoPlay asks for it now.
            _pendingToSetVideoOnNativePlayer = true;
            if (canAutoPlay)
                UpdateVideoOnNativePlayer();

            // A player that was playing goes on with the new video under the same user or page
            // status.
            if (IsPlaying)
            {
                var shouldBeUserPlaying = PlayerStatus == VideoPlayerStatus.UserPlaying;
                Play(shouldBeUserPlaying);
            }
            else
                PlayerStatus = VideoPlayerStatus.NewVideo;
        }

        public void ReleaseResources()
        {
            NativePlayer.Stop();
            IsVideoReady = false;
            // Marks the video for reload on the next Play or Seek when it has content, so a
            // stopped player can resume.
            _pendingToSetVideoOnNativePlayer = (Video as INativeVideo)?.ContainsVideo == true;
        }

        public void Dispose()
        {
            IsDisposed = true;
            ReleaseResources();
            NativePlayer?.ClearCurrentVideo();
            NativePlayer?.Dispose();
        }

        private void NativePlayer_OnResourceIsFull(object sender, ResourceEventArgs e)
        {
            // Any native resource failure halves the shared cap and stops every registered player,
            // including this one.
            _resourceManager.NoMoreResourcesAvailable();
            if (!e.CanTryAgain)
                return;

            // When a retry is allowed, a reload is queued, and a player that was playing retries
            // at once through Play.
            _pendingToSetVideoOnNativePlayer = true;
            if (IsPlaying)
            {
                var shouldBeUserPlaying = PlayerStatus == VideoPlayerStatus.UserPlaying;
                Play(shouldBeUserPlaying);
            }
        }

        private void AdjustStartTime()
        {
            // A duration is needed to clamp the resume point.
            if ((Video as INativeVideo)?.Duration == null)
                return;

            var timeCache = _startTimeCache.GetTime(Video.Id, Video.StartTimeOffset);
            if (NativePlayer.CurrentTime.TotalSeconds != timeCache.TotalSeconds && timeCache.TotalSeconds < Video.Duration.InSeconds)
                NativePlayerSeekWithOffset(timeCache.TotalSeconds);

            // Example: a cached 30s on a 20s video skips the seek and sets StartTime to 20s.
            StartTime = timeCache.TotalSeconds < Video.Duration.InSeconds ? TimeSpan.FromSeconds(timeCache.TotalSeconds) : TimeSpan.FromSeconds(Video.Duration.InSeconds);
        }

        private void UpdateVideoOnNativePlayer()
        {
            if (!_pendingToSetVideoOnNativePlayer)
                return;

            // Asks for a slot before loading, so an idle player can be evicted first.
            _resourceManager.RequestResource(this);
            NativePlayer.SetVideo(Video, _startTimeCache.GetTime(Video.Id, Video.StartTimeOffset));
            _pendingToSetVideoOnNativePlayer = false;
        }

        private void NativePlayer_OnVideoEnded(object sender, EventArgs e)
        {
            _loopCount++;
            // Resets the resume point, so a later start begins from the top.
            _startTimeCache.SaveTime(Video.Id, Video.StartTimeOffset, TimeSpan.Zero);

            // && binds before ||: the loop stops when the limit is hit without infinite looping,
            // or whenever the player is not playing; the 10th end with AllowInfiniteLoop false
            // pauses and rewinds.
            if (!AllowInfiniteLoop && _loopCount >= MAX_AUTOPLAY_LOOPS || !IsPlaying)
            {
                Pause(false);
                NativePlayerSeekWithOffset(0);
                return;
            }

            TriggerPlaybackInterrupted();
            // The user-or-page choice is read before the status is overwritten, so Play can
            // restore it.
            var shouldBeUserPlaying = PlayerStatus == VideoPlayerStatus.UserPlaying;
            PlayerStatus = VideoPlayerStatus.AutoPaused;
            Seek(0);
            Play(shouldBeUserPlaying);
            // Overrides any StartTime that Play took from the cache, so the next reported span
            // begins at 0.
            StartTime = TimeSpan.Zero;
        }

        private void NativePlayer_OnVideoIsReady(object sender, NativeVideoReadyEventArgs e)
        {
            (Video as INativeVideo)?.Duration?.UpdateIfNeeded(e.Duration);
            IsVideoReady = true;
        }

        private void TriggerPlaybackStatusChanged()
        {
            OnPlaybackStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reports the span from StartTime to CurrentTime. Example: StartTime 2s with CurrentTime
        /// at 9s reports 2–9s.
        /// </summary>
        private void TriggerPlaybackInterrupted()
        {
            if (_videoTrackingData == null)
                return;

            // Skips events less than 200 ms after the last one sent.
            if (_lastEventSent.HasValue && _lastEventSent.Value.AddMilliseconds(200) >= _tDateTime.Value.UtcNow)
                return;

            // Skips empty spans, with nothing played or start and position both at the end.
            if (StartTime == TimeSpan.Zero && CurrentTime == TimeSpan.Zero)
                return;

            if (StartTime == (Video as INativeVideo)?.Duration?.AsTimeSpan && CurrentTime == (Video as INativeVideo)?.Duration?.AsTimeSpan)
                return;

            // Also skips a position at or before StartTime, as after a backward seek.
            if (StartTime >= CurrentTime)
                return;

            _lastEventSent = _tDateTime.Value.UtcNow;
            // GetType().Name tags the event with the concrete wrapper class.
            _marketingTracker.Value.TrackVideoPlayback(Video.Id, StartTime, CurrentTime, Video.Duration?.AsTimeSpan ?? TimeSpan.Zero, _videoTrackingData.EntityId, _videoTrackingData.EntityType, _videoTrackingData.ResponseId, GetType().Name);
        }
    }
}
