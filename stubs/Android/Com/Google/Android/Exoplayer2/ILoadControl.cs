// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.ILoadControl, what decides how much media is buffered.
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Trackselection;
using Com.Google.Android.Exoplayer2.Upstream;

namespace Com.Google.Android.Exoplayer2;

public interface ILoadControl
{
    IAllocator Allocator { get; }

    long BackBufferDurationUs { get; }

    void OnPrepared();

    void OnReleased();

    void OnStopped();

    void OnTracksSelected(IRenderer[] renderers, TrackGroupArray trackGroups, TrackSelectionArray trackSelections);

    bool RetainBackBufferFromKeyframe();

    bool ShouldContinueLoading(long bufferedDurationUs, float playbackSpeed);

    bool ShouldStartPlayback(long bufferedDurationUs, float playbackSpeed, bool rebuffering);
}
