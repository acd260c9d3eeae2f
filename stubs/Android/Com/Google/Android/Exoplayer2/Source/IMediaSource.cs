// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Source.IMediaSource, the media a player is prepared with.

namespace Com.Google.Android.Exoplayer2.Source;

public interface IMediaSource : IDisposable
{
}
