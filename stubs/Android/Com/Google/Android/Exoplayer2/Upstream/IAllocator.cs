// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Upstream.IAllocator, the pool of media buffers.

namespace Com.Google.Android.Exoplayer2.Upstream;

public interface IAllocator
{
    void Trim();
}
