// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Upstream.DefaultAllocator; no buffers are held here.

namespace Com.Google.Android.Exoplayer2.Upstream;

public sealed class DefaultAllocator : Java.Lang.Object, IAllocator
{
    public DefaultAllocator(bool trimOnReset, int individualAllocationSize, int initialAllocationCount)
    {
    }

    public void Trim()
    {
    }
}
