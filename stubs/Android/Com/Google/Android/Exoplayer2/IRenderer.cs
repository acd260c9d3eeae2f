// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.IRenderer, a track renderer.

namespace Com.Google.Android.Exoplayer2;

public interface IRenderer
{
}
