// Stand-in for Mono.Android (no Android workload here): Android.Graphics.BlendModeColorFilter.

namespace Android.Graphics;

public sealed class BlendModeColorFilter : ColorFilter
{
    public BlendModeColorFilter(Color color, BlendMode mode)
    {
    }
}
