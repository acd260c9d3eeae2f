// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Outline, a view's clip shape (nothing is clipped here).

namespace Android.Graphics;

public sealed class Outline : Java.Lang.Object
{
    public void SetRoundRect(Rect rect, float radius)
    {
    }
}
