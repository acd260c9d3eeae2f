// Stand-in for Mono.Android (no Android workload here): Android.Text.TextPaint, the paint spans update.
using Android.Graphics;

namespace Android.Text;

public class TextPaint : Paint
{
    public TextPaint()
    {
    }

    public int LinkColor;
}
