// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.IPlayerEventListener (Player.EventListener), whose callbacks all have empty defaults.
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Trackselection;

namespace Com.Google.Android.Exoplayer2;

public interface IPlayerEventListener
{
    void OnIsPlayingChanged(bool isPlaying)
    {
    }

    void OnLoadingChanged(bool isLoading)
    {
    }

    void OnPlaybackParametersChanged(PlaybackParameters playbackParameters)
    {
    }

    void OnPlayerError(ExoPlaybackException error)
    {
    }

    void OnPlayerStateChanged(bool playWhenReady, int playbackState)
    {
    }

    void OnPositionDiscontinuity(int reason)
    {
    }

    void OnRepeatModeChanged(int repeatMode)
    {
    }

    void OnSeekProcessed()
    {
    }

    void OnShuffleModeEnabledChanged(bool shuffleModeEnabled)
    {
    }

    void OnTimelineChanged(Timeline timeline, int reason)
    {
    }

    void OnTracksChanged(TrackGroupArray trackGroups, TrackSelectionArray trackSelections)
    {
    }
}
