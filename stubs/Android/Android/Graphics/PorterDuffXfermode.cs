// Stand-in for Mono.Android (no Android workload here): Android.Graphics.PorterDuffXfermode.

namespace Android.Graphics;

public class PorterDuffXfermode : Xfermode
{
    public PorterDuffXfermode(PorterDuff.Mode mode)
    {
    }
}
