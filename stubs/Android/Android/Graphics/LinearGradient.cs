// Stand-in for Mono.Android (no Android workload here): Android.Graphics.LinearGradient.

namespace Android.Graphics;

public class LinearGradient : Shader
{
    public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile)
    {
    }
}
