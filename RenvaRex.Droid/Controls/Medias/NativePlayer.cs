/*
 * Wraps an ExoPlayer instance behind INativePlayer, turning calls such as Play, Pause, SetVideo
 * and SetIsMuted into player settings and reporting player state back as events. A nested Listener
 * receives ExoPlayer callbacks, raises the ready and error events, and polls every 500 ms while
 * playback is wanted to publish time and buffering changes. Audio focus is requested only when the
 * player is unmuted and set to play, and is abandoned on pause or mute; focus loss and gain change
 * the volume directly. All instances share one bandwidth meter and one allocator, created once in
 * the static constructor.
 */
using System;
using Android.Content;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Drm;
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Trackselection;
using Com.Google.Android.Exoplayer2.Upstream;
using RenvaRex.Droid.Controls.Medias.Helpers;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using RenvaRex.Core;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Droid.Utilities.Images;
using Android.Gms.Ads;
using Android.Media;
using Android.Provider;


namespace RenvaRex.Droid.Controls.Medias
{
	public class NativePlayer : INativePlayer<VideoPlayerItem>
	{
		Listener _eventListener;
		SimpleExoPlayer _exoPlayer;
		NativePlayerAudioManager _nativePlayerAudioManager;
		readonly DynamicLoadControl _loadControl;
		static readonly DefaultBandwidthMeter _bandwithMeter;
		/// <summary>
		/// Negative positions are reported as zero, and a missing player also gives zero.
		/// </summary>
		public TimeSpan CurrentTime => TimeSpan.FromMilliseconds(_exoPlayer?.CurrentPosition >= 0 ? _exoPlayer.CurrentPosition : 0 );

		static readonly DefaultAllocator _sharedAllocator;
		VideoPlayerItem _videoPackage;
		/// <summary>
		/// Set only while SetVideo prepares and seeks; the listener ignores state changes while it
		/// is true.
		/// </summary>
		bool _isChangingVideo;

		/// <summary>
		/// Derived from volume alone, so it is true when there is no player and also after focus
		/// loss has set the volume to 0.
		/// </summary>
		public bool Muted => !(_exoPlayer != null && _exoPlayer.Volume > 0);

		public event EventHandler<EventArgs> OnCurrentTimeChanged;

		public event EventHandler<NativeVideoReadyEventArgs> OnVideoIsReady;

		public event EventHandler<EventArgs> OnFirstFrameRendered;

		public event EventHandler<EventArgs> OnWaitingChanged;

		public event EventHandler<EventArgs> OnAudioStatusChanged;

		public event EventHandler<ResourceEventArgs> OnResourceIsFull;


		/// <summary>
		/// The bandwidth meter starts from an 800,000 bit/s estimate; the allocator does not trim
		/// on reset, hands out 16384-byte blocks and starts with 300 of them.
		/// </summary>
		static NativePlayer()
		{
			_bandwithMeter = new DefaultBandwidthMeter.Builder(Android.App.Application.Context)
							.SetInitialBitrateEstimate((long)800000)
							.Build();

			_sharedAllocator =  new DefaultAllocator(false, 16384, 300);
		}

		public NativePlayer()
		{
			_loadControl = new DynamicLoadControl(_sharedAllocator,
			           2000, 10000,
			           30000,
			           20000,
			    40000, 1500,
			    6000, 3000);
			_nativePlayerAudioManager = new NativePlayerAudioManager(this);


			_exoPlayer = new SimpleExoPlayer.Builder(Android.App.Application.Context)
            .SetLoadControl(_loadControl)
			.SetBandwidthMeter(_bandwithMeter)
			.Build();
			// Every new player starts silent, so Muted is true until SetIsMuted(false) is called.
			_exoPlayer.Volume = 0;
			_eventListener = new Listener(this);
			_exoPlayer.RenderedFirstFrame += ExoPlayer_RenderedFirstFrame;
			_exoPlayer.AddListener(_eventListener);
		}

		void ExoPlayer_RenderedFirstFrame(object sender, EventArgs e)
		{
			OnFirstFrameRendered?.Invoke(sender, e);
		}

		public SimpleExoPlayer AvPlayer => _exoPlayer;

		public bool IsWaitingToPlay { get; private set; }

		public void Play()
		{
			if (_exoPlayer == null)
			{
				return;
			}
			_exoPlayer.PlayWhenReady = true;
			// When the player is already ready, readiness and audio focus are handled here rather
			// than left to the listener.
			if (_exoPlayer.PlaybackState == Player.StateReady)
			{
				VideoReady();
				if (!Muted)
                {
					RequestAudioFocus();
                }
			}
		}

		public void Stop()
		{
			_exoPlayer?.Stop(false);
		}

		public void Pause()
		{
			if (_exoPlayer != null)
			{
				_exoPlayer.PlayWhenReady = false;
				AbandonAudioFocus();
			}
		}

		public void SetIsMuted(bool isMuted)
		{
			// Returning early skips touching audio focus and the ads mute flag when the state does
			// not change.
			if (isMuted == Muted)
			{
				return;
			}

			_exoPlayer.Volume = isMuted ? 0 : 1;
			if(isMuted)
			{
				AbandonAudioFocus();
			}
			else
			{
				// Focus is requested only if playback is wanted; otherwise Play requests it later.
				if (_exoPlayer.PlayWhenReady)
				{
					RequestAudioFocus();
				}
			}
			// Keeps the Mobile Ads SDK's app-wide mute state in step with this player.
			MobileAds.SetAppMuted(isMuted);
		}

		void AbandonAudioFocus()
        {
			_nativePlayerAudioManager.AbandonAudioFocus();
		}

		void RequestAudioFocus()
        {
			_nativePlayerAudioManager.RequestAudioFocus();
		}

		public void Seek(double seconds)
		{
			// Seconds become whole milliseconds by truncation, so 1.2345 s seeks to 1234 ms.
			_exoPlayer.SeekTo((long)(seconds * (double) 1000));
		}

		public void ClearCurrentVideo()
		{
			// Stop(true) also resets the player, and the item is disposed here, so callers must
			// not reuse it afterwards.
			_exoPlayer?.Stop(true);
			_videoPackage?.Dispose();
			_videoPackage = null;

		}

		public void SetVideo(VideoPlayerItem videoPackage, TimeSpan currentTime)
		{
			_videoPackage = videoPackage;

			_isChangingVideo = true;
			_exoPlayer.Prepare(_videoPackage?.Video);
			// The seek target is at least 1 ms: TimeSpan.Zero seeks to 1 ms, while 2.5 s seeks to
			// 2500 ms.
			var timeToSeek = Math.Max((long)(currentTime.TotalMilliseconds), (long)1);
			_exoPlayer.SeekTo(timeToSeek);
			_isChangingVideo = false;
		}

		public void SetMaxResolution(MediaSize maxResolution)
		{
		}

		void VideoReady()
		{

			TimeSpan? duration = null;
			// An unknown or non-positive duration is passed on as null.
			if (_exoPlayer.Duration > 0)
			{
				duration = TimeSpan.FromMilliseconds(_exoPlayer.Duration);
			}
			OnVideoIsReady?.Invoke(this,
				new NativeVideoReadyEventArgs(duration));
		}

		void TimeChanged()
		{
			OnCurrentTimeChanged?.Invoke(this, new EventArgs());

		}

		/// <summary>
		/// Callbacks are removed before the player is released and disposed, then the references
		/// and two of the events are cleared.
		/// </summary>
		public void Dispose()
		{			
			if (_exoPlayer != null)
			{
				_exoPlayer.RenderedFirstFrame -= ExoPlayer_RenderedFirstFrame;
			}
			_exoPlayer?.RemoveListener(_eventListener);
			_exoPlayer?.ClearVideoSurface();
			_exoPlayer?.Release();
			_exoPlayer?.Dispose();
			_eventListener?.Dispose();
			_nativePlayerAudioManager?.Dispose();
			
			_exoPlayer = null;
			_eventListener = null;
			_nativePlayerAudioManager = null;
			OnCurrentTimeChanged = null;
			OnVideoIsReady = null;

		}

		public void OnAudioFocusChange([GeneratedEnum] AudioFocus focusChange)
		{
			// Any loss, including transient and duckable loss, silences the player by volume, and
			// Gain restores full volume; other values are ignored.
			switch (focusChange)
			{

				case AudioFocus.LossTransientCanDuck:

				case AudioFocus.Loss:
				case AudioFocus.LossTransient:
					if (_exoPlayer != null)
					{
						_exoPlayer.Volume = 0;
						OnAudioStatusChanged?.Invoke(this, EventArgs.Empty);

					}
					break;
				case AudioFocus.Gain:
					if (_exoPlayer != null)
					{
						_exoPlayer.Volume = 1;
						OnAudioStatusChanged?.Invoke(this, EventArgs.Empty);
					}
					break;
			}
		}

		void SetWaitingToPlay(bool isBuffering)
		{
			IsWaitingToPlay = isBuffering;
			OnWaitingChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Receives ExoPlayer callbacks for its owner; most are left empty, and a Handler on the
		/// constructing thread's looper drives progress polling.
		/// </summary>
		public class Listener : Java.Lang.Object, IPlayerEventListener
		{
			Handler _handler;
			NativePlayer _videoPlayer;
			/// <summary>
			/// Ensures that at most one delayed check is pending at any time.
			/// </summary>
			bool _isNextCheckScheduled;

			public Listener(NativePlayer player)
			{
				_handler = new Handler();
				_videoPlayer = player;
			}

			public void OnIsPlayingChanged(bool isPlaying)
			{

			}

			public void OnLoadingChanged(bool isLoading)
			{

			}

			public void OnPlaybackParametersChanged(PlaybackParameters playbackParameters)
			{

			}

			public void OnPlayerError(ExoPlaybackException error)
			{
				// Decoder initialization failures report a full resource; out-of-memory and
				// unexpected errors, or an exception while inspecting the error, take the
				// collect-and-report path. Other error types raise nothing.
				try
				{
					if (error.Type == ExoPlaybackException.TypeRenderer &&
						error.RendererException is Com.Google.Android.Exoplayer2.Mediacodec.MediaCodecRenderer.DecoderInitializationException)
					{
						TriggerResourcesFull();
					}
					else if (error.Type == ExoPlaybackException.TypeOutOfMemory || error.Type == ExoPlaybackException.TypeUnexpected)
					{
						TriggerResourcesFullPossibleOOM();
					}
				}
				catch(Exception ex)
				{
					RenvaRexLogger.Instance.Exception(ex);
					TriggerResourcesFullPossibleOOM();
				}
			}

			void TriggerResourcesFull()
			{
				try
				{
					_videoPlayer.OnResourceIsFull?.Invoke(this, new ResourceEventArgs(true));
				}
				catch(Exception ex)
				{
					RenvaRexLogger.Instance.Exception(ex);
				}
			}

			/// <summary>
			/// Raises the event with false, forces a managed and a Java garbage collection, then
			/// raises it again with true.
			/// </summary>
			void TriggerResourcesFullPossibleOOM()
			{
				try
				{
					_videoPlayer.OnResourceIsFull?.Invoke(this, new ResourceEventArgs(false));
					System.GC.Collect();
					Java.Lang.JavaSystem.Gc();
					_videoPlayer.OnResourceIsFull?.Invoke(this, new ResourceEventArgs(true));
				}
				catch(Exception ex)
				{
					RenvaRexLogger.Instance.Exception(ex);
				}
			}

			/// <summary>
			/// Only a ready state with playWhenReady set reports readiness and requests focus;
			/// every state change outside a video switch triggers a progress check.
			/// </summary>
			public void OnPlayerStateChanged(bool playWhenReady, int playbackState)
			{
				if (_videoPlayer._isChangingVideo)
				{
					return;
				}
				if (playbackState == Player.StateReady)
				{
					if (playWhenReady)
					{
						if (!_videoPlayer.Muted)
						{
							_videoPlayer.RequestAudioFocus();
						}
						_videoPlayer.VideoReady();
					}
					
				}
				CheckProgress();
			}



			/// <summary>
			/// Publishes the time and marks the player as waiting when playback is wanted but it is
			/// buffering or idle. Polling continues until playback ends or is no longer wanted.
			/// </summary>
			void CheckProgress()
			{
				_videoPlayer?.TimeChanged();
				var player = _videoPlayer?._exoPlayer;
				if (player == null)
				{
					return;
				}
				var state = player.PlaybackState;
				var playWhenReady = player.PlayWhenReady;
				var isWaitingToPlay = state == Player.StateBuffering || state == Player.StateIdle;
				_videoPlayer.SetWaitingToPlay(isWaitingToPlay && playWhenReady);
				if (state != Player.StateEnded && playWhenReady)
				{
					ScheduleNextCheckProgress();
				}
			}

			void ScheduleNextCheckProgress()
			{
				if (_isNextCheckScheduled)
				{
					return;
				}
				_isNextCheckScheduled = true;
				// The flag is cleared before the check runs so that the check can schedule the
				// next one, giving a 500 ms cycle.
				_handler.PostDelayed(() => { _isNextCheckScheduled = false; CheckProgress(); }, 500);
			}

			public void OnPositionDiscontinuity(int reason)
			{

			}

			public void OnRepeatModeChanged(int repeatMode)
			{

			}


			public void OnSeekProcessed()
			{

			}

			public void OnShuffleModeEnabledChanged(bool shuffleModeEnabled)
			{

			}

			public void OnTimelineChanged(Timeline timeline, int reason)
			{

			}

			public void OnTracksChanged(TrackGroupArray trackGroups, TrackSelectionArray trackSelections)
			{

			}

			protected override void Dispose(bool disposing)
			{
				base.Dispose(disposing);
				// With the owner nulled, any later CheckProgress returns after its null checks.
				if (disposing)
				{
					_handler?.Dispose();
					_handler = null;
					_videoPlayer = null;

				}
			}
		}
	}
}
