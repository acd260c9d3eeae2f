// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Drm.IDrmSessionManager; no protected media plays here.

namespace Com.Google.Android.Exoplayer2.Drm;

public interface IDrmSessionManager
{
}
